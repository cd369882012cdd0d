// Stand-in for the plug-in namespaces that the game's files import and use nothing from (MiniJSON,
// ResizeBackgroundExample, ExtensionMethods): empty.
namespace MiniJSON { }
namespace ResizeBackgroundExample { }
namespace ExtensionMethods { }
