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
/// <typeparam name='U'>
/// The 2nd type parameter.
/// </typeparam>
public static class Messenger<T,U>
{
    /// <summary>
    /// This table is kept apart from the other messengers because it is separate for every distinct
    /// pair of types T and U.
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
    public static void AddListener(string eventType, Callback<T,U> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            // The first call combines with null, so the stored value becomes the handler itself.
            eventTable[eventType] = (Callback<T,U>)eventTable[eventType] + handler;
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
    public static void RemoveListener(string eventType, Callback<T,U> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                // Removing a handler that was never added leaves the delegate as it was.
                eventTable[eventType] = (Callback<T,U>)eventTable[eventType] - handler;

                //shameless optimizations! Yeah!
                if (eventTable[eventType] == null)
                    eventTable.Remove(eventType);
            }
        }
    }

    /// <summary>
    /// Invoke the specified eventType, arg1 and arg2.
    /// </summary>
    /// <param name='eventType'>
    /// Event type.
    /// </param>
    /// <param name='arg1'>
    /// Arg1.
    /// </param>
    /// <param name='arg2'>
    /// Arg2.
    /// </param>
    public static void Invoke(string eventType, T arg1, U arg2)
    {
        Delegate d;
		
        if (eventTable.TryGetValue(eventType, out d))
        {
            // This cast assumes the key was only ever registered through this same pair of types.
            Callback<T,U> callback = (Callback<T,U>)d;
            if (callback != null)
            {
                Debug.Log(eventType + " was invoked!");
                callback(arg1, arg2);
            }
        }
    }
}
