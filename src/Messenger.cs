using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// Messenger class.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();


    /// <summary>
    /// Adds the listener.
    /// </summary>
    /// <param name='eventType'>
    /// Event type.
    /// </param>
    /// <param name='handler'>
    /// Handler.
    /// </param>
    public static void AddListener(string eventType, Callback handler)
    {
        lock (eventTable)
        {
            // The key is created with a null value, because adding a delegate to null gives just
            // that delegate.
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            eventTable[eventType] = (Callback)eventTable[eventType] + handler;
        }
    }

    /// <summary>
    /// Removes the listener.
    /// </summary>
    /// <param name='eventType'>
    /// Event type.
    /// </param>
    /// <param name='handler'>
    /// Handler.
    /// </param>
    public static void RemoveListener(string eventType, Callback handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                // When the last handler is removed, the delegate becomes null and the key is
                // dropped, so Invoke and ListListeners never meet a null entry from this path.
                eventTable[eventType] = (Callback)eventTable[eventType] - handler;

                //shameless optimizations! Yeah!
                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }
    
    /// <summary>
    /// Invoke the specified eventType.
    /// </summary>
    /// <param name='eventType'>
    /// Event type.
    /// </param>
    public static void Invoke(string eventType)
    {
        Delegate d;
		
        // Invoke does not take the lock that AddListener and RemoveListener use. An event with no
        // listeners is simply ignored.
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback callback = (Callback)d;
            if (callback != null)
            {
                callback();
            }
        }
    }
	
	
	/// <summary>
	/// Lists the listeners.
	/// </summary>
	public static void ListListeners()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder( "Messenger contains:" );
		
		foreach (var item in eventTable) {
			// This relies on every stored value being non-null. For a multicast delegate, Method
			// reports only one of its targets.
			sb.Append( "\n\teventType:" + item.Key + " | handler:" + item.Value.Method.DeclaringType + "." + item.Value.Method.Name + "()" );
		}
		
		Debug.Log( sb.ToString() );
	}
	
}
