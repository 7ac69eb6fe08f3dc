using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazily built singleton of the game's texts: the Localization CSV in Resources, "key,text" per
/// line, read like AchieveAndLoseManager. Hint texts are keyed "Tips_DD_T" (day, hint number).
/// </summary>
public class LocalizationManager
{
	static LocalizationManager _instance;
	
	public const string Localization = "Localization"; // 和文本文件同名
	
	Dictionary<string,string> dic = new Dictionary<string,string>();
	
	public LocalizationManager()
	{
		TextAsset txtasset = Resources.Load<TextAsset>(Localization);
		string[] rows = txtasset.text.Split(new char[]{'\n'});
		foreach (string row in rows)
		{
			// The text is everything after the first comma, so a text may hold commas.
			int comma = row.IndexOf(',');
			if (comma < 0)
			{
				continue;
			}
			dic[row.Substring(0, comma)] = row.Substring(comma + 1);
		}
	}
	
	public static LocalizationManager GetInstance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new LocalizationManager();
			}
			return _instance;
		}
	}
	
	public string GetValue(string key)
	{
		// A missing key returns the literal "key is null", never null.
		string result;
		if(dic.TryGetValue(key, out result) == false) return "key is null";
		return result;
	}
	
	/// <summary>
	/// Hint number times (1..3) of a level. With 3 hints left the first one shown is hint 3, and
	/// hint 1 is the last.
	/// </summary>
	public string getTipsValueByLevelAndTimes(int level, int times)
	{
		return GetValue(string.Format("Tips_{0:D2}_{1}", level, times));
	}
	
	/// <summary>
	/// The hint that the level's hints-left count points at.
	/// </summary>
	public string getTipsValueByLevel(int level)
	{
		return getTipsValueByLevelAndTimes(level, DataManager.instance.getTipsState(level));
	}
}
