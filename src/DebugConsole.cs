/*
 * Keeps a list of log entries and draws them as stacked, colored labels during OnGUI. AddEntry
 * splits multi-line messages into one entry per line. OnGUI measures the line height, works out
 * how many lines fit, prunes the oldest entries and then draws from the top down.
 */
using System;
using UnityEngine;

public class DebugConsole : MonoBehaviour {

	public enum LogTypes { 
		Regular, 
		Warning, 
		Error
	}
	public class DebugLogEntry {
		public string message;
		public LogTypes logType;
		public DebugLogEntry(string _message, LogTypes _logType) {
			message=_message;
			logType=_logType;
		}
	}


	const float PaddingX = 10;
	const float PaddingY = 10;
	const float SpacingY = 0;
	int m_maxCount = 0;
	float m_lineHeight = 0;
	System.Collections.Generic.List<DebugLogEntry> m_entries = new System.Collections.Generic.List<DebugLogEntry>();
	Rect m_rect = new Rect(PaddingX, PaddingY, Screen.width - 2 * PaddingX, Screen.height - 2 * PaddingY);

	public static void EnsureInstance() {
	}

	/// <summary>
	/// Removes the oldest entries from the front so that at most m_maxCount remain. For example, 30
	/// entries with a maximum of 25 removes indices 0 to 4.
	/// </summary>
	void Prune() {
		if(m_entries.Count>m_maxCount) {
			m_entries.RemoveRange(0, m_entries.Count-m_maxCount);
		}
	}

	void ClearEntries() {
		m_entries.Clear();
	}

	void AddEntry(DebugLogEntry entry) {
		// Each line becomes its own entry with the same log type, because OnGUI advances one fixed
		// line height per entry.
		if(entry.message.Contains("\n")) {
			string[] stuff=entry.message.Split('\n');
			
			for(int i=0; i<stuff.Length; i++)
			{
				DebugLogEntry newEntry = new DebugLogEntry(stuff[i], entry.logType);
				m_entries.Add(newEntry);
			}
		} else {
			m_entries.Add(entry);
		}
	}
	static void Log(DebugLogEntry entry) {
		
	}


	public static void Log(string message, LogTypes logType=LogTypes.Regular) {
	}

	public static void LogWarning(string message) {
		Log(message, LogTypes.Warning);
	}

	public static void LogError(string message) {
		Log(message, LogTypes.Error);
	}

	public static void Clear() {


	}

	public static void DontDestroyOnLoad() {


	}

	void Awake() {
		Destroy(this);
	}

	void OnGUI() {
		if(m_entries.Count==0) 
			return;
		
		// Zero means not yet measured, so the height is taken once from the first entry.
		if(m_lineHeight==0) {
			m_lineHeight = GUI.skin.label.CalcHeight(new GUIContent(m_entries[0].message), m_rect.width);
		}

		if(m_maxCount==0) {
			// Example: a 500-pixel screen minus 20 pixels of padding, divided by a 20-pixel line
			// height, fits 24 lines.
			m_maxCount = (int)((Screen.height-2*PaddingY)/m_lineHeight);
		}

		Prune();



		// Reset on every pass so drawing restarts at the top padding.
		m_rect.y = PaddingY;
		for(int i=0; i<m_entries.Count; i++) {
			DebugLogEntry ml = m_entries[i];
			switch(ml.logType) {
			case LogTypes.Regular:
				GUI.color = Color.white;
				break;
			case LogTypes.Warning:
				GUI.color = Color.yellow;
				break;
			case LogTypes.Error:
				GUI.color = Color.red;
				break;
			}

			GUI.Label(m_rect, ml.message);
			m_rect.y +=m_lineHeight;
		}
	}
}
