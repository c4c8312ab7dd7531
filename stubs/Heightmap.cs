// Stand-in for the game's terrain: a grid of heights for the patch to level.
using UnityEngine;

public class Heightmap : MonoBehaviour
{
	public int m_width = 32;
	public float m_scale = 1;
	public float[] m_heights = new float[33 * 33];

	public void LevelTerrain(Vector3 worldPos, float radius, bool square, float[] baseHeights, float[] levelOnly, bool playerModifiction)
	{
	}

	private void WorldToVertex(Vector3 worldPos, out int x, out int y)
	{
		var local = worldPos - transform.position;
		x = (int)float.Round(local.x / m_scale) + m_width / 2;
		y = (int)float.Round(local.z / m_scale) + m_width / 2;
	}

	private void SetHeight(int x, int y, float height) => m_heights[y * (m_width + 1) + x] = height;
}
