/*
 * Renders the background camera and then the line camera into one temporary render texture, reads
 * the given rectangle back into a sprite stored in Exchange.SaveSprite, then detaches both cameras
 * and destroys the texture.
 */
using UnityEngine;
public class ScreenShot  {
	public static void  CaptureCamera  ( Camera cameraLine , Camera cameraBG , Rect  rect   ){
		RenderTexture  rt  =  new  RenderTexture  ((int)rect.width , (int)rect.height, 0);
		cameraBG.targetTexture = rt;
		cameraBG.Render();
		cameraLine.targetTexture = rt;
		cameraLine.Render();
		// ReadPixels reads from the active render texture, so it must be set before reading.
		RenderTexture  .  active  =  rt  ;
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);	
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		Exchange.SaveSprite = null;
		Exchange.SaveSprite  = Sprite.Create(screenShot, new Rect(0, 0, screenShot.width, screenShot.height), new Vector2(0.5f, 0.5f));
		cameraLine.targetTexture = null;
		cameraBG.targetTexture = null;
		RenderTexture  .  active  =  null  ;
		Object.Destroy(rt);
	}
}
