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
/// <typeparam name='V'>
/// The 3rd type parameter.
/// </typeparam>
/// <typeparam name='W'>
/// The 4th type parameter.
/// </typeparam>
/// <typeparam name='X'>
/// The 5th type parameter.
/// </typeparam>
public static class Messenger<T, U, V, W, X>
{
    /// <summary>
    /// Every combination of five type arguments gets its own static table, so the same event name
    /// can exist separately for each signature.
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
    public static void AddListener(string eventType, Callback<T,U,V,W,X> handler)
    {
        lock (eventTable)
        {
            if (!eventTable.ContainsKey(eventType))
            {
                eventTable.Add(eventType, null);
            }
            // Delegate + builds a new multicast delegate instead of changing the existing one, so
            // an Invoke already running is not affected.
            eventTable[eventType] = (Callback<T,U,V,W,X>)eventTable[eventType] + handler;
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
    public static void RemoveListener(string eventType, Callback<T,U,V,W,X> handler)
    {
        lock (eventTable)
        {
            if (eventTable.ContainsKey(eventType))
            {
                // The entry is deleted once it becomes null, so the table never keeps empty keys.
                eventTable[eventType] = (Callback<T,U,V,W,X>)eventTable[eventType] - handler;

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
    /// <param name='arg1'>
    /// Arg1.
    /// </param>
    /// <param name='arg2'>
    /// Arg2.
    /// </param>
    /// <param name='arg3'>
    /// Arg3.
    /// </param>
    /// <param name='arg4'>
    /// Arg4.
    /// </param>
    /// <param name='arg5'>
    /// Arg5.
    /// </param>
    public static void Invoke(string eventType, T arg1, U arg2, V arg3, W arg4, X arg5)
    {
        Delegate d;
		
        if (eventTable.TryGetValue(eventType, out d))
        {
            // The cast throws InvalidCastException if the stored delegate has a different
            // signature.
            Callback<T,U,V,W,X> callback = (Callback<T,U,V,W,X>)d;
            if (callback != null)
            {
                Debug.Log(eventType + " was invoked!");
                // Handlers run one after another in the order they were added. An exception in one
                // handler stops the ones after it.
                callback(arg1, arg2, arg3, arg4, arg5);
            }
        }
    }
}
