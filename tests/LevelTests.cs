/*
 * Builds a level from two room prefabs, each with an indoor and an outdoor template holding four
 * placeholders. It lets one frame run, then groups every spawned ground-layer block by name. Their
 * positions are compared with the corners of a 3 by 2 grid of rooms, and the test checks where the
 * single saloon lands.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	[Fact]
	public void LevelFillsItsGridWithRoomsAndPlacesTheSaloonOnTheLastGroundRoom() {
		Play.Load("End", 7);
		Engine.Build(() => {
			GameObject inside = Scenes.Block("Inside", 1, 1), outside = Scenes.Block("Outside", 1, 1);
			GameObject ground = Scenes.Block("Ground", 1, 1), upper = Scenes.Block("Upper", 1, 1);
			GameObject enemy = Scenes.Block("Enemy", 1, 1), never = Scenes.Block("Never", 1, 1);
			Room[] rooms = new Room[2];
			for (int i = 0; i < rooms.Length; i++) {
				rooms[i] = Scenes.RoomPrefab("Room " + i);
				foreach (bool indoor in new[] { true, false }) {
					Template template = Scenes.TemplateIn(rooms[i], indoor);
					Scenes.Spot(template, 0, 0, Placeholder.Condition.NONE, false, indoor ? inside : outside, 1);
					// "Never" gets 0 in both conditioned spots and must not appear anywhere.
					Scenes.Spot(template, 2, 2, Placeholder.Condition.GROUND_LEVEL_ONLY, false, ground, 1, never, 0);
					Scenes.Spot(template, 4, 4, Placeholder.Condition.NON_GROUND_LEVEL_ONLY, false, never, 0, upper, 1);
					// Enemy blocks are expected in every room but the first, at corner (100, 50).
					Scenes.Spot(template, 6, 6, Placeholder.Condition.NONE, true, enemy, 1);
				}
			}
			Scenes.Add<Level>(Scenes.Make("Level", null, 100, 50), "roomPrefabs", rooms, "roomsPerRow", 3, "rows", 2, "saloonPrefab", Scenes.SaloonPrefab());
		});
		Play.Frames(1);
		Dictionary<string, List<Vector3>> spawned = new Dictionary<string, List<Vector3>>();
		foreach (BoxCollider2D block in Engine.Live<BoxCollider2D>().Where(collider => collider.gameObject.layer == Scenes.GROUND)) {
			string name = block.gameObject.name.Replace("(Clone)", "");
			if (!spawned.ContainsKey(name)) {
				spawned[name] = new List<Vector3>();
			}
			// Less the half size that aligns the block's corner on the placeholder.
			spawned[name].Add(block.transform.position - new Vector3(0.5f, 0.5f, 0));
		}
		List<Vector3> corners = new List<Vector3>();
		for (int y = 0; y < 2; y++) {
			for (int x = 0; x < 3; x++) {
				// Rooms are 18 units apart from the level's origin, so x = 2, y = 1 gives (136,
				// 68).
				corners.Add(new Vector3(100 + 18 * x, 50 + 18 * y, 0));
			}
		}
		// The key x * 100 + y orders these corners the same way on both sides, whichever template
		// each room used.
		Assert.Equal(corners.OrderBy(c => c.x * 100 + c.y), spawned["Inside"].Concat(spawned["Outside"]).OrderBy(c => c.x * 100 + c.y));
		// The first three corners form the ground row at y = 50.
		Assert.Equal(corners.Take(3).Select(c => c + new Vector3(2, 2, 0)), spawned["Ground"].OrderBy(c => c.x));
		Assert.Equal(corners.Skip(3).Select(c => c + new Vector3(4, 4, 0)), spawned["Upper"].OrderBy(c => c.x));
		Assert.Equal(corners.Skip(1).Select(c => c + new Vector3(6, 6, 0)), spawned["Enemy"].OrderBy(c => c.y * 100 + c.x));
		Assert.False(spawned.ContainsKey("Never"));

		Saloon saloon = Assert.Single(Engine.Live<Saloon>());
		// The x is 100 + 45 = 145, half a room past the last ground room's corner at 136.
		Assert.Equal(new Vector3(100 + 18 * 2.5f, 50, 0), saloon.transform.position);
		Assert.Equal(saloon.transform.position, Level.instance.saloonPosition);
	}
}
