/// <summary>
/// Calback.cs
/// Callback delegate for function that need to asyncrhonously notify the caller of their completion.
/// </summary>
using UnityEngine;


/// <summary>
/// Fixed set of arities; there is no three or four argument form.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V, W, X>(T arg1, U arg2,V arg3, W arg4, X arg5);
