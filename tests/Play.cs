using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, on a first run with nothing stored.
static class Play
{
	public static void Menu()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Start();
	}

	public static gamecmanager Level(int level)
	{
		Menu();
		PlayerPrefs.SetInt("_Level_Comp_" + level, 1);
		Scenes.Command("click play");
		Scenes.Command("level " + level);
		return Get<gamecmanager>("Stats");
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	// The indexes of the points an enemy heads for, in turn, over the next seconds.
	public static List<int> Visits(GameObject[] points, Func<GameObject> current, float seconds)
	{
		var visits = new List<int> { Array.IndexOf(points, current()) };
		for (int i = 0; i < seconds * 60; i++)
		{
			Engine.Frame();
			if (Array.IndexOf(points, current()) != visits[^1])
				visits.Add(Array.IndexOf(points, current()));
		}
		return visits;
	}
}
