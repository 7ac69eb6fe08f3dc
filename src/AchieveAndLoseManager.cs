/*
 * Loads a comma-separated text resource into a key-to-value table and serves lookups through one
 * lazily created shared instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveAndLoseManager
{
	static AchieveAndLoseManager _instance;
	
	public const string AchieveAndLose = "AchieveAndLose"; // 和文本文件同名
	
	Dictionary<string,string> dic = new Dictionary<string,string>();
	
	public AchieveAndLoseManager()
	{
		TextAsset txtasset = Resources.Load<TextAsset>(AchieveAndLose);
		string txt = txtasset.text;
		string[] rows = txt.Split(new char[]{'\n'});
		foreach (string row in rows)
		{
			if (row == null)
			{
				continue;
			}
			string[] items = row.Split(new char[]{','});
			if (items.Length < 2)
			{
				continue;
			}
			// Only the first two columns are kept, and a repeated first-column key makes Add throw
			// during construction.
			dic.Add(items[0],items[1]);
		}
	}
	
	public static AchieveAndLoseManager GetInstance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new AchieveAndLoseManager();
			}
			return _instance;
		}
	}
	
	public string GetValue(string key)
	{
		// A missing key returns the literal text "key is null" rather than null.
		if(dic.ContainsKey(key) == false) return "key is null";
		string result;
		dic.TryGetValue(key, out result);
		return result;
	}
}
