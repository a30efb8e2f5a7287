/*
 * Sends the JSON code's log and error messages to the Unity console.
 */
using UnityEngine;


namespace Boomlagoon.JSON {
    /// <summary>
    /// A very basic logger. 
    /// </summary>
    internal static class JSONLogger {

        public static void Log(string str) {
            Debug.Log(str);
        }

        public static void Error(string str) {
            Debug.LogError(str);
        }
    }
}
