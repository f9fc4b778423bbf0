/** 
 *	Messenger
 *
 *	Enables Objects to communicate to each other through events.
 *	More info here: http://wiki.unity3d.com/index.php/Advanced_CSharp_Messenger
 */

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Messenger.
/// </summary>
/// <typeparam name='T'>
/// The 1st type parameter.
/// </typeparam>
public static class Messenger<T>
{
    /// <summary>
    /// Each generic instantiation has its own static table, so a listener added with one set of
    /// type arguments is never reached by an Invoke that uses different type arguments.
    /// </summary>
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
    public static void AddListener(string eventType, Callback<T> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            // If an earlier step stored a delegate of a different type under this key, this cast
            // throws.
            eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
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
    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;

                //shameless optimizations! Yeah!
                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    /// <summary>
    /// Invoke the specified eventType and arg1.
    /// </summary>
    /// <param name='eventType'>
    /// Event type.
    /// </param>
    /// <param name='arg1'>
    /// Arg1.
    /// </param>
    public static void Invoke(string eventType, T arg1)
    {
        Delegate d;
		
        // An event with no listeners does nothing and logs nothing.
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T> callback = (Callback<T>)d;
            if (callback != null)
            {
                Debug.Log(eventType + " was invoked!");
                callback(arg1);
            }
        }
    }
}
