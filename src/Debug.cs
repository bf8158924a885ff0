/*
 * Forwards logging, line drawing, breaks and asserts to UnityEngine.Debug, and WriteLine to
 * System.Diagnostics.Debug, but only in a debug build; otherwise each method returns without
 * acting. Every public method asks isValid first, so the gate lives in one place. Callers still
 * evaluate their message arguments before the check, so building an expensive string is not
 * avoided in release builds.
 */
using UnityEngine;
using System;

/// <summary>
/// a wrapper for ease to disable/enable debugging in specified builds.
/// </summary>
public static class Debug
{
	/// <summary>
	/// This is the single gate shared by every method below, so changing it changes them all.
	/// </summary>
	static bool isValid() { return isDebugBuild; }
	
	public static bool isDebugBuild {
		get {
			// Unity reports true in the editor and in development builds.
			return (UnityEngine.Debug.isDebugBuild);
		}
	}

	public static void Break()
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.Break();
	}
	
	
	public static void Log(System.Object message, UnityEngine.Object context)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.Log(message, context);
	}

	public static void Log(System.Object message)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.Log(message);
	}

	public static void LogError(System.Object message, UnityEngine.Object context)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.LogError(message, context);
	}

	public static void LogError(System.Object message)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.LogError(message);
	}

	public static void LogWarning(System.Object message, UnityEngine.Object context)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.LogWarning(message, context);
	}

	public static void LogWarning(System.Object message)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.LogWarning(message);
	}

	public static void DrawLine(Vector3 start, Vector3 end)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.DrawLine(start, end);
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.DrawLine(start, end, color);
	}

	public static void WriteLine(System.Object message)
	{
		if (!isValid()) return;
		// This goes to System.Diagnostics output, not the Unity console, and only when the DEBUG
		// symbol is defined.
		System.Diagnostics.Debug.WriteLine(message);
	}

	public static void Assert(bool condition, System.Object message)
	{
		if (!isValid()) {
		
			return;
		}
		
		UnityEngine.Debug.Assert(condition, message);
	}
}
