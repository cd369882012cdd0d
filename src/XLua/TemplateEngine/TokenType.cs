/*
 * Kinds of template tokens: code, evaluated expression and plain text.
 */
namespace XLua.TemplateEngine
{
	public enum TokenType
	{
		Code,
		Eval,
		Text
	}
}
