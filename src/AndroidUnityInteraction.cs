/*
 * At startup this optionally wipes PlayerPrefs, keeps itself alive across scenes, and runs a fixed
 * chain. It loads save.png into Exchange.SaveSprite, then fetches the common sound file. It XORs
 * that file with the tag of go, loads the result as an AssetBundle, hands its clips to the audio
 * manager and switches to the home scene. The home scene loads only at the end of that chain, so
 * both loads finish first. Separately, UTAGetDir answers a caller with the persistent data path.
 */
using UnityEngine;
using System.Collections;

public class AndroidUnityInteraction : MonoBehaviour {

	public bool isDeleteData;

	private GameObject callBackGO = null;
	public GameObject go;

	// Use this for initialization
	void Start () {
		if(isDeleteData)
		PlayerPrefs.DeleteAll();

		DontDestroyOnLoad(this);
		// The tag becomes the XOR key that Decryption reads later, so it must be stored before the
		// sound chain starts.
		Exchange.all2ToB = go.tag;
		getCapture();
	}

	public void UTAshowTableScreen(TableScreenEnum e)
	{
	}

	public void UTAGetDir(GameObject go)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			callBackGO = go;
			getBmPath(Application.persistentDataPath);
		}
		else 
		{
			callBackGO = go;
			getBmPath(Application.persistentDataPath);
		}
	}

	public void getBmPath(string _dir)
	{
		if(callBackGO != null)
		{
			// The path goes back to the requester's getDir by SendMessage, and clearing callBackGO
			// afterwards means each request gets one answer.
			callBackGO.SendMessage("getDir",_dir);
		}
		callBackGO = null;
	}
	private void getCapture()
	{
		string path = string.Empty;
		if( Application.platform == RuntimePlatform.Android)
		{
			path = "file://" + Application.persistentDataPath + "/save.png";
		}
		else
		{
			path = "file:///" + Application.persistentDataPath + "/save.png";
		}
		StartCoroutine( getSavePng(path));
	}
	
	private IEnumerator getSavePng(string filename)
	{
		WWW www = new WWW(filename);
		
		while(!www.isDone)
			yield return www;
		
		// A missing or unreadable save.png leaves SaveSprite null, and the chain still goes on to
		// load the sounds.
		if(www.error == null)
		{		
			Exchange.SaveSprite =Sprite.Create(www.texture, new Rect(0, 0, www.texture.width,www.texture.height),new Vector2(0.5f,0.5f));
		}
		else
		{
			Exchange.SaveSprite = null;
		}
		loadSoundCommon();
	}
	
	//加载通用音效
	public void loadSoundCommon()
	{
		string path = string.Empty;
		if(Application.systemLanguage.Equals(SystemLanguage.Chinese) ||
		   Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified) ||
		   Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional))
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				path = Application.streamingAssetsPath+"/sytatraFiles/soundCommonB.sytatra";
			}
			else
			{
				path = "file://"+Application.streamingAssetsPath+"/sytatraFiles/soundCommonB.sytatra";
			}
		}
		else
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				path = Application.streamingAssetsPath+"/sytatraFiles/soundCommonB.sytatra";
			}
			else
			{
				path = "file://"+Application.streamingAssetsPath+"/sytatraFiles/soundCommonB.sytatra";
			}
		}
		StartCoroutine( LoadSoundBytes(path));
	}
	
	private IEnumerator LoadSoundBytes( string path ) 
	{
		WWW bundle = new WWW( path );
		
		while ( !bundle.isDone ) yield return bundle;
		
	    byte[] data = bundle.bytes;
		byte[] decryptedData = Decryption(data);
		LoadSoundAsset( decryptedData );
	}

	//已经解出的音效
	private void LoadSoundAsset( byte[] decryptedData)
	{
		AssetBundle bundle = AssetBundle.LoadFromMemory( decryptedData );
		
		AudioManagerScript.getInstance().setEffectCommon(bundle);
		
		// Unload(false) frees the bundle itself but keeps the clips already handed to the audio
		// manager.
		bundle.Unload(false);
		Resources.UnloadUnusedAssets();
		
		Application.LoadLevel("home");
	}
	
	private byte[] Decryption(byte[] data)
	{
		byte[] bytes = new byte[data.Length];
		for(int i=0; i<data.Length; i++){
			bytes[i] = data[i];
		}
		
		string s = Exchange.all2ToB;
		packXor(bytes, bytes.Length, s);
		return bytes;
	}
	
	void packXor(byte[] _data, int _len, string _pstr)
	{
		int nlen = _len;
		int nstrlen = 0;
		
		for (int i = 0; i < nlen; i++)
		{
			if (nstrlen >= _pstr.Length) nstrlen = 0;
			// The key position wraps, so with a 2-character key, bytes 0,1,2,3 are XORed with key
			// characters 0,1,0,1. Running it again restores the original bytes.
			_data[i] ^= (byte)_pstr[nstrlen++];
		}
	}
}
