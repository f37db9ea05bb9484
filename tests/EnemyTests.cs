using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests
{
	[Fact]
	public void ClimberReachesEachPointThenHeadsForTheFirst()
	{
		Engine.AddScene(9, () => { });
		Application.LoadLevel(9);
		Engine.Frame();
		var points = new[] { new GameObject("p0"), new GameObject("p1"), new GameObject("p2") };
		points[0].transform.position = new Vector3(0, 0, 2);
		points[1].transform.position = new Vector3(1, 3, 2);
		points[2].transform.position = new Vector3(2, 3, 0);
		var climber = new GameObject("Climber").AddComponent<LadderWay>();
		climber.Points = points;
		climber.stop = 0.1f;
		Engine.Frame();
		var order = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 600; i++)
		{
			var before = climber.currentPoint;
			Engine.Frame();
			if (climber.currentPoint != before)
			{
				Assert.True(Vector3.Distance(climber.transform.position, before.transform.position) <= 0.1f);
				order.Add(climber.currentPoint.name);
			}
		}
		Assert.Equal(new[] { "p1", "p2", "p0", "p1" }, order.GetRange(0, 4));
	}
}
