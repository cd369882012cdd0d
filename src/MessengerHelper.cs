using UnityEngine;

/// <summary>
/// This example illustrates how to create a messenger helper object that will automatically ensure that the
/// messenger's event table is cleaned up after a level change. Not doing this will result in old listeners
/// being left in the messenger's listeners table, and this will result in errors when broadcasting messages.
/// </summary>

public sealed class MessengerHelper : MonoBehaviour
{
	/// <summary>
	/// Kept across scene loads so it is still alive to clear listeners after every later load.
	/// </summary>
	void Awake ()
	{
		// Prevent destruction on level load
		DontDestroyOnLoad(gameObject);
	}

	// Clear out the listeners after each scene is loaded.
	public void OnLevelWasLoaded (int unused)
	{
		Messenger.Cleanup();
	}
}
