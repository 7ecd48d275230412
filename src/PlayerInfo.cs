/*
 * Tracks named integer statistics such as kills and deaths, each kept in PlayerPrefs under "STAT_"
 * plus its name. PlayerInfo loads every configured label on Awake and exposes itself through a
 * static instance. Callers find labels by name to increment or read them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StatisticLabel
{
	public string _name;

	public ObscuredInt _value;

	/// <summary>
	/// With save false, only the in-memory value changes until Save is called.
	/// </summary>
	public void Increment(int add, bool save)
	{
		_value = _value + add;
		if (save)
		{
			Save();
		}
	}

	/// <summary>
	/// Leaves the current value untouched when no key is stored.
	/// </summary>
	public void Load()
	{
		if (PlayerPrefs.HasKey("STAT_" + _name))
		{
			_value = PlayerPrefs.GetInt("STAT_" + _name);
		}
	}

	public void Save()
	{
		if (PlayerPrefs.HasKey("STAT_" + _name))
		{
			PlayerPrefs.DeleteKey("STAT_" + _name);
		}
		PlayerPrefs.SetInt("STAT_" + _name, _value);
	}
}

public class PlayerInfo : MonoBehaviour
{
	public const string KILL_STAT = "Kills";

	public const string DEATH_STAT = "Deaths";

	public static PlayerInfo instance;

	public List<StatisticLabel> StatsLabel;

	/// <summary>
	/// Only the first PlayerInfo to wake loads its stats and becomes instance. Later ones return
	/// early and leave their list unloaded.
	/// </summary>
	private void Awake()
	{
		if (instance != null)
		{
			return;
		}
		foreach (StatisticLabel item in StatsLabel)
		{
			item.Load();
		}
		instance = this;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Updates only the first label with a matching name, and an unknown name changes nothing.
	/// </summary>
	public void IncrementAndSave(string fieldName, int add, bool save = true)
	{
		foreach (StatisticLabel item in StatsLabel)
		{
			if (item._name == fieldName)
			{
				item.Increment(add, save);
				break;
			}
		}
	}

	/// <summary>
	/// Returns null when no label has the name.
	/// </summary>
	public StatisticLabel GetLabel(string fieldName = KILL_STAT)
	{
		foreach (StatisticLabel item in StatsLabel)
		{
			if (item._name == fieldName)
			{
				return item;
			}
		}
		return null;
	}
}
