using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Class that contains functional-programming utilities for Unity development
/// </summary>
public static class FunctionalUtils {

    /// <summary>
    /// Function takes a method and a gameobject to attach a coroutine it.
    /// The method will execute after one frame concluded in the game object
    /// </summary>
    public static void InvokeNextFrame(Action function) {
        // function.Target must be a MonoBehaviour, because that object runs the coroutine. If it
        // is disabled or destroyed first, the call never happens.
        MonoBehaviour mb = function.Target as MonoBehaviour;
        mb.StartCoroutine(OnInvokeNextFrame(function));
    }

    #region Delayed Function calls
    /// <summary>
    /// The coroutine that actual performs the rescheduling of the next frame
    /// </summary>
    private static IEnumerator OnInvokeNextFrame(Action function) {
        // yield null resumes on the next frame, after Update.
        yield return null;
        function();
    }

    /// <summary>
    /// The coroutine that actual performs the rescheduling of the next frame
    /// </summary>
    private static IEnumerator OnInvokeNextFrame<T>(Action<T> function, T arg0) {
        yield return null;
        function(arg0);
    }

    /// <summary>
    /// The coroutine that actual performs the rescheduling of the next frame
    /// </summary>
    private static IEnumerator OnInvokeNextFrame<T, U>(Action<T, U> function, T arg0, U arg1) {
        yield return null;
        function(arg0, arg1);
    }

    /// <summary>
    /// Function takes a method, an argument and a gameobject to attach a coroutine it.
    /// The method will execute after one frame concluded in the game object
    /// </summary>
    public static void InvokeNextFrame<T>(Action<T> function, T arg0) {
        // Arguments are captured now, not evaluated again on the next frame.
        MonoBehaviour mb = function.Target as MonoBehaviour;
        mb.StartCoroutine(OnInvokeNextFrame<T>(function, arg0));
    }

    /// <summary>
    /// Function takes a method, two arguments and a gameobject to attach a coroutine it.
    /// The method will execute after one frame concluded in the game object
    /// </summary>
    public static void InvokeNextFrame<T, U>(Action<T, U> function, T arg0, U arg1) {
        // Same rule as above: the target must be a MonoBehaviour that stays active.
        MonoBehaviour mb = function.Target as MonoBehaviour;
        mb.StartCoroutine(OnInvokeNextFrame<T, U>(function, arg0, arg1));
    }
    #endregion
}
