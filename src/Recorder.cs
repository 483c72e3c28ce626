using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Logs the study's events, a line each, to events.csv in the app's data folder: local time, session
/// id, event name and the object involved (empty where there is none).
/// </summary>
public class Recorder : MonoBehaviour
{
	public void LogEventName(int sessionID, EventNames.Names name)
	{
		LogEventName(sessionID, name, string.Empty);
	}

	public void LogEventName(int sessionID, EventNames.Names name, string objectName)
	{
		string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + sessionID + "," + name + "," + objectName + "\n";
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "events.csv"), line);
	}
}
