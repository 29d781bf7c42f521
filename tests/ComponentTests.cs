using UnityEngine;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void AnimatePositionRisesFromItsParent()
	{
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(1, 2, 3);
		AnimatePosition rise = new GameObject("Text").AddComponent<AnimatePosition>();
		rise.parentTFM = parent.transform;
		Host.Seconds(1);
		Assert.Equal(new Vector3(1, 8, 3), rise.transform.position);
	}

	class Target : MonoBehaviour
	{
		public float damage;

		void Damage(float amount) { damage += amount; }
	}

	[Fact]
	public void RayCastShotDrawsToTheHitOrToFullRangeAndDamagesWhatItHits()
	{
		ShootBullet gun = new GameObject("Gun").AddComponent<ShootBullet>();
		gun.range = 10;
		gun.damage = 5;
		gun.linePrefab = Host.Prefab(new GameObject("Line"));
		gun.linePrefab.AddComponent<LineRenderer>();
		gun.Shoot();
		Assert.Equal(new Vector3(0, 0, 10), LastLine().GetPosition(1));
		Target target = GameObject.CreatePrimitive(PrimitiveType.Cube).AddComponent<Target>();
		target.transform.position = new Vector3(0, 0, 5);
		gun.Shoot();
		Assert.Equal(new Vector3(0, 0, 4.5f), LastLine().GetPosition(1));
		gun.hitPrefab = Host.Prefab(new GameObject("Spark"));
		gun.Shoot();
		Assert.Equal(new Vector3(0, 0, 4.5f), LastLine().GetPosition(1));
		Assert.Equal(new Vector3(0, 0, 4.5f), GameObject.Find("Spark(Clone)").transform.position);
		Assert.Equal(5f, target.damage);
	}

	static LineRenderer LastLine()
	{
		LineRenderer[] lines = Object.FindObjectsOfType<LineRenderer>();
		return lines[lines.Length - 1];
	}
}
