// Stand-in for the Messenger event table that Callback.cs and MessengerHelper work with, written
// from the game's calls.
using System;
using System.Collections.Generic;

public static class Messenger
{
	static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	static void Add(string eventType, Delegate listener)
	{
		eventTable.TryGetValue(eventType, out Delegate d);
		if (d != null && d.GetType() != listener.GetType())
			throw new InvalidOperationException("Listener for " + eventType + " has signature " + listener.GetType().Name + ", but the event's listeners have " + d.GetType().Name);
		eventTable[eventType] = Delegate.Combine(d, listener);
	}

	static T Get<T>(string eventType) where T : class
	{
		if (!eventTable.TryGetValue(eventType, out Delegate d) || d == null) return null;
		T callback = d as T;
		if (callback == null) throw new InvalidOperationException("Broadcast of " + eventType + " does not fit its listeners' signature " + d.GetType().Name);
		return callback;
	}

	public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
	public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler) { Add(eventType, handler); }

	public static void Broadcast(string eventType) { Get<Callback>(eventType)?.Invoke(); }
	public static void Broadcast<T>(string eventType, T arg1) { Get<Callback<T>>(eventType)?.Invoke(arg1); }
	public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { Get<Callback<T, U>>(eventType)?.Invoke(arg1, arg2); }
	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) { Get<Callback<T, U, V>>(eventType)?.Invoke(arg1, arg2, arg3); }

	public static void Cleanup() { eventTable.Clear(); }
}
