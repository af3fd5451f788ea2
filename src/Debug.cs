/*
 * Shadows UnityEngine.Debug for global-namespace code with wrappers marked Conditional("DEBUG").
 * Calls and their argument expressions are compiled out unless the DEBUG symbol is defined.
 * isDebugBuild is the only member that always reaches Unity.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public static class Debug {

	public static bool isDebugBuild {
		get { return UnityEngine.Debug.isDebugBuild; }
	}

	/// <summary>
	/// Each overload forwards unchanged to the same-named UnityEngine.Debug method.
	/// </summary>
	[Conditional("DEBUG")]
	public static void Log(object message) {
		UnityEngine.Debug.Log (message);
	}

	[Conditional("DEBUG")]
	public static void Log(object message, UnityEngine.Object context) {
		UnityEngine.Debug.Log (message, context);
	}

	[Conditional("DEBUG")]
	public static void LogError (object message) {
		UnityEngine.Debug.LogError (message);
	}

	[Conditional("DEBUG")]
	public static void LogError (object message, UnityEngine.Object context) {
		UnityEngine.Debug.LogError (message, context);
	}

	[Conditional("DEBUG")]
	public static void LogWarning (object message) {
		UnityEngine.Debug.LogWarning (message.ToString());
	}

	[Conditional("DEBUG")]
	public static void LogWarning (object message, UnityEngine.Object context) {
		UnityEngine.Debug.LogWarning (message.ToString(), context);
	}

	[Conditional("DEBUG")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color = new UnityEngine.Color(),
		                     float duration = 0.0F, bool depthTest = true) {
		UnityEngine.Debug.DrawLine (start, end, color, duration, depthTest);
	}

	[Conditional("DEBUG")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color = new UnityEngine.Color(),
		                    float duration = 0.0F, bool depthTest = true) {
		UnityEngine.Debug.DrawRay (start, dir, color, duration, depthTest);
	}

	[Conditional("DEBUG")]
	public static void Assert(bool condition) {
		if (!condition) {
			// Throws a plain Exception with no message when condition is false; without DEBUG, the
			// condition is not evaluated.
			throw new Exception ();
		}
	}
}
