using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Translation table for the system language (PluginScript.GetLanguage). The table is tab
/// separated: a header row of language codes after the id column, then one row per text id. A
/// missing text falls back to English.
/// </summary>
public class GTXTStorageLoc : MonoBehaviour
{
	public enum ELanguage { en, ru, jp, ko, fr, de, ar, zh, zh_tw }

	public TextAsset table;

	public static GTXTStorageLoc Instance;

	protected Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
	protected int languageColumn;

	void Awake()
	{
		Instance = this;
		if (table == null)
		{
			table = (TextAsset)Resources.Load("GTXTStorageLoc");
		}
		string[] rows = table.text.Replace("\r", "").Split('\n');
		List<string> header = new List<string>(rows[0].Split('\t'));
		languageColumn = header.IndexOf(PluginScript.GetLanguage().ToString());
		for (int i = 1; i < rows.Length; i++)
		{
			string[] cells = rows[i].Split('\t');
			if (cells[0].Length > 0)
			{
				texts[cells[0]] = cells;
			}
		}
	}

	public string Get(string id)
	{
		string[] cells;
		if (!texts.TryGetValue(id, out cells))
		{
			return id;
		}
		if (languageColumn > 0 && languageColumn < cells.Length && cells[languageColumn].Length > 0)
		{
			return cells[languageColumn];
		}
		return cells.Length > 1 ? cells[1] : id;
	}
}
