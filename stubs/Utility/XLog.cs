// Stand-in for the maker's utility library (logging part): XLog and IXLog write through
// UnityEngine.Debug, so every line reaches stdout and Application.logMessageReceived.
using System;
using System.Collections.Generic;

namespace Utility.Export
{
    public interface IXLog
    {
        void Debug(object message);
        void Error(object message);
        void Fatal(object message);
    }
}

public static class XLog
{
    private class Logger : Utility.Export.IXLog
    {
        private readonly string m_name;

        public Logger(string name)
        {
            m_name = name;
        }

        public void Debug(object message)
        {
            UnityEngine.Debug.Log("[" + m_name + "] " + message);
        }

        public void Error(object message)
        {
            UnityEngine.Debug.LogError("[" + m_name + "] " + message);
        }

        public void Fatal(object message)
        {
            UnityEngine.Debug.LogError("[" + m_name + "] FATAL " + message);
        }
    }

    private static readonly Dictionary<string, Utility.Export.IXLog> s_logs = new Dictionary<string, Utility.Export.IXLog>();
    private static Utility.Export.IXLog s_log = new Logger("Game");

    public static Utility.Export.IXLog Log
    {
        get { return s_log; }
    }

    public static void Init()
    {
        s_log.Debug("XLog.Init");
    }

    public static void Close()
    {
        s_log.Debug("XLog.Close");
    }

    public static Utility.Export.IXLog GetLog<T>()
    {
        string name = typeof(T).Name;
        int tick = name.IndexOf('`');
        if (tick > 0)
        {
            name = name.Substring(0, tick);
        }
        lock (s_logs)
        {
            Utility.Export.IXLog log;
            if (!s_logs.TryGetValue(name, out log))
            {
                log = new Logger(name);
                s_logs[name] = log;
            }
            return log;
        }
    }
}
