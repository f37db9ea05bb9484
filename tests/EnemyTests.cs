using System;
using System.Linq;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static GameObject[] Clones()
	{
		return Engine.objects.Where(g => g.name == "SoldierNPC(Clone)").ToArray();
	}

	[Fact]
	public void SpawnerPlacesEachPrefabAtItsPointAtStartAndOnSpawn()
	{
		Play.Level(1);
		Scenes.Command("wait 9");
		var manager = Play.Get<enemyManager>("Respawn");
		Assert.Single(Clones());
		Assert.True(Vector3.Distance(Clones()[0].transform.position, manager.spawnPoints[0].position) < 0.1f);
		for (int i = 0; i < 30; i++)
			Scenes.Command("send Respawn Spawn");
		Assert.Equal(31, Clones().Length);
		// Each runner starts at a random point, the last among them.
		var runner = Clones()[0].GetComponent<wayPoints12>();
		Assert.Contains(Clones(), c => c.GetComponent<wayPoints12>().currentPoint == runner.Points[^1]);
	}

	[Fact]
	public void SoldierPatrolsInALoopAndTheOneOutOfRangeFires()
	{
		Play.Level(1);
		Scenes.Command("wait 9.1");
		var soldier = Play.Get<EnemyAione>("Soldier");
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Play.Visits(soldier.Points, () => soldier.currentPoint, 15).Take(5));
		var npc = Play.Get<EnemyAione>("SoldierNPC");
		var stand = npc.transform.position;
		Assert.False(npc.Canon.activeSelf);
		Scenes.Command("send SoldierNPC EnemyFiring");
		Assert.True(npc.Canon.activeSelf);
		Assert.Equal("Fire_standing", npc.animation.playing);
		Scenes.Command("wait 3");
		Assert.Equal(stand, npc.transform.position);
	}

	[Fact]
	public void ClimberReachesEachPointThenStartsOver()
	{
		Play.Level(1);
		Scenes.Command("wait 9.1");
		var climber = Play.Get<LadderWay>("Climber");
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Play.Visits(climber.Points, () => climber.currentPoint, 12).Take(5));
	}

	[Fact]
	public void PatrolReachesItsLastPointBeforeItStartsOver()
	{
		Play.Level(1);
		Scenes.Command("wait 9.1");
		var commando = Play.Get<wayPoints1>("Commando");
		Assert.Equal(new[] { 0, 1, 2, 0 }, Play.Visits(commando.Points, () => commando.currentPoint, 9).Take(4));
	}

	[Fact]
	public void BoxTriggerTurnsThePatrolToFireAtThePlayer()
	{
		var stats = Play.Level(1);
		// The runner has fired at its first point and stands for 3 seconds.
		Scenes.Command("wait 11");
		Scenes.Command("enter Commando box");
		var commando = Play.Get<wayPoints1>("Commando");
		var hp = stats.PlayerHP.value;
		Engine.Run(1);
		Assert.Equal(hp - 60 * commando.takeDamage, stats.PlayerHP.value, 2);
		Assert.True(commando.canon.activeSelf);
		Assert.Equal("Fire_standing", commando.animation.playing);
	}

	[Fact]
	public void RunnerFiresOneHitAtEachPointAndStands()
	{
		var stats = Play.Level(1);
		Scenes.Command("wait 10.8");
		var runner = Clones()[0].GetComponent<wayPoints12>();
		Assert.Equal(99, stats.PlayerHP.value);
		Assert.Equal("Fire_standing", runner.animation.playing);
		var stand = runner.transform.position;
		Scenes.Command("wait 2.5");
		Assert.Equal(stand, runner.transform.position);
		Assert.Equal(99, stats.PlayerHP.value);
		Scenes.Command("wait 1");
		Assert.True(Vector3.Distance(runner.transform.position, stand) > 0 || stats.PlayerHP.value == 98);
	}

	[Fact]
	public void TankStartsOverAndTheBoatStopsAtItsLastPoint()
	{
		Play.Level(1);
		Scenes.Command("wait 9.1");
		var tank = Play.Get<wayPoints2>("tank");
		var boat = Play.Get<wayPoints2>("boat");
		Assert.Equal(new[] { 0, 1, 0 }, Play.Visits(tank.Points, () => tank.currentPoint, 9));
		Assert.Equal(boat.Points[1], boat.currentPoint);
		Assert.True(Vector3.Distance(boat.transform.position, boat.Points[1].transform.position) <= boat.stop);
		var spume = boat.engineSpume.particleEmitter;
		Assert.Equal(boat.moveSpeed, spume.maxEmission);
		Assert.True(spume.emitted > 0);
	}

	[Fact]
	public void ChaserRunsAtThePlayerThenFires()
	{
		Play.Level(1);
		Scenes.Command("wait 10");
		var chaser = Play.Get<wayPoints3>("Chaser");
		Assert.Equal("Run", chaser.animation.playing);
		Scenes.Command("wait 4");
		Assert.Equal("Fire_standing", chaser.animation.playing);
		Assert.Equal(chaser.stop, Vector3.Distance(chaser.transform.position, chaser.Player.position), 1);
	}

	[Fact]
	public void ShipsSinkAtTheirOwnTimes()
	{
		Play.Level(10);
		var ships = Enumerable.Range(1, 6).Select(i => Engine.objects.First(g => g.name == "ship" + i)).ToArray();
		var first = new float[6];
		var last = new float[6];
		for (int f = 0; f < 60 * 57; f++)
		{
			Engine.Frame();
			for (int i = 0; i < 6; i++)
			{
				if (first[i] == 0 && ships[i].activeInHierarchy)
					first[i] = Time.time;
				if (ships[i])
					last[i] = Time.time;
			}
		}
		Assert.Equal(new[] { 34f, 32, 35, 20, 55, 43 }, last.Zip(first, (l, s) => MathF.Round(l - s)));
	}

	[Fact]
	public void AdRequestHandsEverySetFieldToTheNativeRequest()
	{
		var request = new AdRequest { Birthday = new DateTime(2000, 1, 2), Gender = Gender.Female, TagForChildDirectedTreatment = true };
		request.Keywords.Add("boat");
		request.TestDevices.Add("SIMULATOR");
		request.Extras["color"] = "blue";
		Assert.Equal(new[] { "keyword boat", "test device SIMULATOR", "birthday 2000-1-2", "gender 2", "child-directed True", "extra color=blue", "agent unity-3.0.3" }, Externs.requests[Utils.BuildAdRequest(request)]);
		Play.Menu();
		Assert.Equal(new[] { "agent unity-3.0.3" }, Externs.requests[Play.Get<GoogleMobileAdsDemoScript>("adMob").banner]);
	}
}
