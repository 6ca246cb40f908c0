/*
 * Collects every Unity log message into a rolling list of at most 30 lines and draws them on
 * screen in red, newest first, on each GUI pass. Awake subscribes the handler and OnDestroy
 * unsubscribes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class OutLogManager : MonoBehaviour {

    private List<string> m_screenLogLines = new List<string>(40);

    private static OutLogManager s_instance = null;

    void Awake() {
        s_instance = this;

        Application.logMessageReceived += HandleLog;
        // Logged after subscribing, so this greeting becomes the first screen line.
        Debug.Log("Hello, I am Northwind Log!");
    }

    void OnDestroy() {
        // A destroyed manager stops receiving log messages.
        Application.logMessageReceived -= HandleLog;
    }

    void OnGUI() {
        WriteScreenLog();
    }

    void HandleLog(string logString, string stackTrace, LogType type) {

        // Dropping the oldest entry before adding keeps at most 30 lines.
        if (m_screenLogLines.Count >= 30) {
            m_screenLogLines.RemoveAt(0);
        }

        // For example, a Log message "hi" at time 1.5 becomes "1.5000:[Log]hi".
        string str = string.Format("{0:f4}:[{1}]{2}", Time.time, type.ToString(), logString);
        if (type == LogType.Error || type == LogType.Exception)
        {
            str = string.Format("{0:f4}:[{1}]{2}------------------{3}", Time.time, type.ToString(), logString, stackTrace);
        }

        m_screenLogLines.Add(str);
    }

    private void WriteScreenLog()
    {
        GUI.color = Color.red;

        // Iterating backward puts the newest line at the top.
        for (int iLog = m_screenLogLines.Count - 1; iLog >= 0; iLog--)
        {
            GUILayout.Label(m_screenLogLines[iLog]);
        }
    }

    public void ClearScreenLog() {
        m_screenLogLines.Clear();
    }
}
