/*
 * Shows Unity log messages in a UI Text while enabled and isViewMachine is set. It subscribes to
 * Application.logMessageReceived in OnEnable and adds each message to a bounded queue as a "[type]
 * : text" line. It then rewrites the Text from the whole queue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DebugLog : MonoBehaviour
{
    public Text log;
    string myLog;
    Queue myLogQueue = new Queue(36);

    public bool isViewEditor = true;
    public bool isViewMachine = true;
    
    void OnEnable()
    {
        Application.logMessageReceived += this.HandleLog;

        // The log field must be assigned before the component is enabled, because it is cleared
        // here.
        log.text = string.Empty;
        log.fontSize = 10;
    }
    void OnDisable()
    {
        Application.logMessageReceived -= this.HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (!isViewMachine)
            return;

        logString = logString.PadRight(1);
        myLog = logString;
        string newString = "\n [" + type + "] : " + myLog;
        myLogQueue.Enqueue(newString);
        // An exception also queues its stack trace as a separate entry, so it takes two of the 36
        // slots.
        if (type == LogType.Exception)
        {
            newString = "\n" + stackTrace;
            myLogQueue.Enqueue(newString);
        }
        // Keeps the 36 most recent entries, oldest dropped first; the whole text is rebuilt from the
        // queue on every message.
        while (myLogQueue.Count > 36)    myLogQueue.Dequeue();

        myLog = string.Empty;
        foreach (string entry in myLogQueue)
        {
            myLog += entry;
        }
        log.text = myLog;
    }
       
}
