/*
 * Spawns one copy of each enemy prefab at the spawn point with the same index, then finds the
 * gamecmanager on the Stats object.
 */
using UnityEngine;

public class enemyManager : MonoBehaviour {
	public gamecmanager gamecmanager;

	public GameObject[] enemy;
	public Transform[] spawnPoints;

	public int counter;

	public int NoOfEnemies;
	public float spawnTime = 4f;
	// Use this for initialization
	void Start ()
	{
		Spawn();

		this.gamecmanager = GameObject.Find("Stats").GetComponent<gamecmanager>();
	}
	
	void Spawn()
	{
		// spawnPoints needs at least as many entries as enemy.
		for(int i=0; i<enemy.Length ; i++)
		{
			Instantiate(enemy[i].transform, spawnPoints[i].position, spawnPoints[i].rotation);
		}
	}















}
