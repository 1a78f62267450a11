/*
 * Checks editor-side behaviour on the stub engine: the gizmo line counts of rooms, templates and
 * spawners, placeholder alignment, prefab instantiation and Room.Clear, the procedural plane
 * meshes, and ReflectionUtils building a random type. Drawn clears Debug.lines before sending
 * OnDrawGizmos, so each count belongs to one object. The scene tests first load the empty End
 * scene so that no other objects draw or collide.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests {
	static int Drawn(GameObject obj) {
		Debug.lines.Clear();
		obj.SendMessage("OnDrawGizmos");
		return Debug.lines.Count;
	}

	[Fact]
	public void RoomAndTemplateGizmosOutlineTheFilledCellsAndPlaceholdersAlignAndClear() {
		Play.Load("End");
		Room room = null;
		Template template = null;
		Placeholder spot = null;
		Engine.Build(() => {
			// Filled: the top-left, middle-left and middle cells.
			room = Scenes.Add<Room>(Scenes.Make("Room", null, 0, 0), "data", new byte[] { 1, 0, 0, 1, 1, 0, 0, 0, 0 });
			template = Scenes.Add<Template>(Scenes.Make("Indoor", room.gameObject, 0, 0), "gridWidth", 2, "gridHeight", 2, "drawGizmos", true);
			spot = Scenes.Spot(template, 2.9f, 4.2f, Placeholder.Condition.NONE, false, Scenes.Block("Crate", 1, 1), 1);
			Engine.SetField(spot, "align", false);
		});
		room.UpdateGizmos(true);
		Assert.Equal(0, Drawn(room.gameObject));
		Assert.Equal(0, Drawn(template.gameObject));
		room.drawGizmos = true;
		// The expected 8 is 3 + 2 + 3. Each filled cell draws only the sides it does not share
		// with another filled cell, so the edge from (6, 6) to (6, 12) between middle-left and
		// middle is absent in either direction.
		Assert.Equal(8, Drawn(room.gameObject));
		Assert.Contains((new Vector3(0, 6, 0), new Vector3(6, 6, 0), Color.green), Debug.lines);
		Assert.DoesNotContain((new Vector3(6, 6, 0), new Vector3(6, 12, 0), Color.green), Debug.lines.Select(l => (l.start, l.end, l.color)).Concat(Debug.lines.Select(l => (l.end, l.start, l.color))));
		Assert.Equal(3 * 4 * 4, Drawn(template.gameObject));
		// The filled cells cover x from 0 to 12 and y from 6 to 18, and every template line is
		// expected to start inside that area.
		Assert.All(Debug.lines, line => Assert.True(line.start.y >= 6 && line.start.x <= 12));

		template.AlignToGrid();
		// Aligning moves the placeholder from (2.9, 4.2) to (3, 3).
		Assert.Equal(new Vector3(3, 3, 0), spot.transform.localPosition);
		template.InstantiateAllPrefabs(Vector3.zero, null, true, false);
		// With the template at the origin, the one Crate collider lands at the same (3, 3) in
		// world space.
		Assert.Equal(new Vector3(3, 3, 0), Assert.Single(Engine.Live<Collider2D>()).transform.position);
		room.Clear();
		Assert.Empty(Engine.Live<Collider2D>());
	}

	[Fact]
	public void EnemySpawnerDrawsItsGizmoSquare() {
		Play.Load("End");
		GameObject spawner = Scenes.Make("Spawner", null, 5, 5);
		Scenes.Add<EnemySpawner>(spawner);
		Assert.Equal(5, Drawn(spawner));
		// Every line starts at a corner 1 away from (5, 5) on both axes, at z -1.
		Assert.All(Debug.lines, line => Assert.True(Math.Abs(line.start.x - 5) == 1 && Math.Abs(line.start.y - 5) == 1 && line.start.z == -1));
	}

	[Fact]
	public void PlanesHaveTheirCountsUvAndNormalsThatAgreeWithTheirTriangles() {
		foreach (Mesh mesh in new[] { ProceduralMeshes.CreateXYPlane(4, 2, 2, 2, Vector3.zero), ProceduralMeshes.CreateXZPlane(4, 2, 2, 2, Vector3.zero) }) {
			// A 2 by 2 grid of quads has 3 × 3 = 9 vertices and 4 quads × 2 triangles × 3 = 24
			// indices.
			Assert.Equal(9, mesh.vertices.Length);
			Assert.Equal(24, mesh.triangles.Length);
			Assert.Equal(new Vector2(0, 0), mesh.uv[0]);
			Assert.Equal(new Vector2(1, 1), mesh.uv[8]);
			for (int i = 0; i < mesh.triangles.Length; i += 3) {
				Vector3 a = mesh.vertices[mesh.triangles[i + 1]] - mesh.vertices[mesh.triangles[i]];
				Vector3 b = mesh.vertices[mesh.triangles[i + 2]] - mesh.vertices[mesh.triangles[i]];
				// The cross product is written out by hand because the stub Vector3 has none.
				// Assert.Equal goes through the stub's approximate ==, so the normals must match
				// within 1e-5.
				Vector3 facing = Vector3.Normalize(new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x));
				Assert.Equal(facing, mesh.normals[mesh.triangles[i]]);
			}
		}
	}

	[Fact]
	public void GetRandomImplementationMakesOneOfTheTypesWithItsArguments() {
		for (int i = 0; i < 10; i++) {
			object made = ReflectionUtils.GetRandomImplementation<object>(type => type == typeof(Version) ? new object[] { 1, 2 } : new object[] { "http://localhost/" }, typeof(Version), typeof(Uri));
			Assert.Contains(made.ToString(), new[] { "1.2", "http://localhost/" });
		}
		Assert.Null(ReflectionUtils.GetRandomImplementation<object>(type => null, null));
	}
}
