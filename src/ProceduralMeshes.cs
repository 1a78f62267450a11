/*
 * Builds flat grid meshes centred on a point, either in the XY plane facing -Z or in the XZ plane
 * facing +Y. Both methods lay vertices out row by row, with segments + 1 vertices per row. They
 * then emit two triangles for each cell from the indices of its four corners. UVs run from 0 to 1
 * across the whole grid.
 */
using UnityEngine;

public class ProceduralMeshes {
	private ProceduralMeshes() {
	}

	public static Mesh CreateXYPlane(float width, float height, int xSegments, int ySegments, Vector3 center) {
		Mesh mesh = new Mesh();
		// Segment counts must be positive; a count of 0 gives an infinite step and NaN UVs.
		float x = width / xSegments;
		float y = height / ySegments;
		// A 2 by 1 grid has 3 * 2 = 6 vertices and 2 * 1 * 6 = 12 triangle indices.
		int numVertices = (xSegments + 1) * (ySegments + 1);
		Vector3[] allVertices = new Vector3[numVertices];
		Vector3[] normals = new Vector3[numVertices];
		Vector2[] uv = new Vector2[numVertices];
		Vector3 start = center + new Vector3(-width * 0.5f, -height * 0.5f, 0);
		for(int i = 0, n = 0; i <= ySegments; i++) {
			Vector3 local = start;
			for(int j = 0; j <= xSegments; j++, n++) {
				allVertices[n] = local;
				// The winding below faces the triangles along -Z.
				normals[n] = Vector3.back;
				uv[n] = new Vector2(((float)j) / xSegments, ((float)i) / ySegments);
				local += new Vector3(x, 0, 0);
			}
			start += new Vector3(0, y, 0);
		}
		int[] triangles = new int[xSegments * ySegments * 2 * 3];
		for(int k = 1, m = 0; k <= ySegments; k++) {
			for(int l = 0; l < xSegments; l++) {
				// ci is the cell's upper-left vertex in row k, cib the one below it in row k - 1,
				// and cibr and cir their right neighbours; for xSegments 2, k 1, l 0 they are 3,
				// 0, 1 and 4.
				int ci = k*(xSegments + 1) + l;
				int cib = (k - 1) * (xSegments + 1) + l;
				int cibr = cib + 1;
				int cir = ci + 1;
				// The triangles (cibr, cib, ci) and (cibr, ci, cir) share the cibr-ci diagonal and
				// have the same winding, so both face the same side.
				triangles[m++] = cibr;
				triangles[m++] = cib;
				triangles[m++] = ci;
				triangles[m++] = cibr;
				triangles[m++] = ci;
				triangles[m++] = cir;
			}
		}
		// Vertices are set before triangles because Unity rejects triangle indices beyond the
		// current vertex array.
		mesh.vertices = allVertices;
		mesh.triangles = triangles;
		mesh.normals = normals;
		mesh.uv = uv;
		return mesh;
	}

	public static Mesh CreateXZPlane(float width, float depth, int xSegments, int zSegments, Vector3 center) {
		Mesh mesh = new Mesh();
		float x = width / xSegments;
		float z = depth / zSegments;
		int numVertices = (xSegments + 1) * (zSegments + 1);
		Vector3[] allVertices = new Vector3[numVertices];
		Vector3[] normals = new Vector3[numVertices];
		Vector2[] uv = new Vector2[numVertices];
		// Rows advance along +Z here, so the V coordinate follows depth instead of height.
		Vector3 start = center + new Vector3(-width * 0.5f, 0, -depth * 0.5f);
		for(int i = 0, n = 0; i <= zSegments; i++) {
			Vector3 local = start;
			for(int j = 0; j <= xSegments; j++, n++) {
				allVertices[n] = local;
				normals[n] = Vector3.up;
				uv[n] = new Vector2(((float)j) / xSegments, ((float)i) / zSegments);
				local += new Vector3(x, 0, 0);
			}
			start += new Vector3(0, 0, z);
		}
		// Same index layout as the XY plane, with z rows in place of y rows.
		int[] triangles = new int[xSegments * zSegments * 2 * 3];
		for(int k = 1, m = 0; k <= zSegments; k++) {
			for(int l = 0; l < xSegments; l++) {
				int ci = k*(xSegments + 1) + l;
				int cib = (k - 1) * (xSegments + 1) + l;
				int cibr = cib + 1;
				int cir = ci + 1;
				triangles[m++] = cibr;
				triangles[m++] = cib;
				triangles[m++] = ci;
				triangles[m++] = cibr;
				triangles[m++] = ci;
				triangles[m++] = cir;
			}
		}
		mesh.vertices = allVertices;
		mesh.triangles = triangles;
		mesh.normals = normals;
		mesh.uv = uv;
		return mesh;
	}
}
