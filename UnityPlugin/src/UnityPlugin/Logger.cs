/*
 * Sends plugin log messages to an IXLog once PluginTool.SetLog has installed one, and to the Unity
 * console otherwise. Each method checks the shared static sink on every call, so logging works
 * before setup and switches over as soon as Init runs.
 */
using Utility.Export;
using UnityEngine;

namespace UnityPlugin
{
    /// <summary>  
    /// 系统日志
    /// </summary>  
    internal class Logger
    {
        private static IXLog s_log = null;

        /// <summary>
        /// Passing null sends later messages back to the Unity console.
        /// </summary>
        public static void Init(IXLog log)
        {
            s_log = log;
        }

        public static void Debug(object message)
        {
            if (null != s_log)
            {
                s_log.Debug(message);
            }
            else
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void Error(object message)
        {
            if (null != s_log)
            {
                s_log.Error(message);
            }
            else
            {
                UnityEngine.Debug.LogError(message);
            }
        }

        /// <summary>
        /// The Unity fallback has no fatal level, so fatal messages go through LogError, the same
        /// as Error.
        /// </summary>
        public static void Fatal(object message)
        {
            if (null != s_log)
            {
                s_log.Fatal(message);
            }
            else
            {
                UnityEngine.Debug.LogError(message);
            }
        }
    }
}
