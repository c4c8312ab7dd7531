// Stand-in for Unity: what the plugin and the other stand-ins call.
namespace UnityEngine;

public struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;

	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Vector2(float x, float y)
{
	public float x = x, y = y;

	public static float Distance(Vector2 a, Vector2 b) => float.Hypot(a.x - b.x, a.y - b.y);
}

public static class Mathf
{
	public static int CeilToInt(float f) => (int)float.Ceiling(f);

	public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
}

public class Transform
{
	public Vector3 position;
}

public class MonoBehaviour
{
	/// <summary>
	/// Every instance gets its own Transform, unlike Unity, where a component's transform comes
	/// from its GameObject.
	/// </summary>
	public Transform transform = new();
}
