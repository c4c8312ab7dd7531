/*
 * Replaces terrain levelling with a Harmony prefix that sets each vertex in the brush area to the
 * target height, clamping player edits to a configurable distance from the base height. Awake
 * binds the config and then patches, so the prefix can read DepthLimit. Private Heightmap methods
 * are called through reflection.
 */
using System;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace SeleniumOpenDepth;

[BepInPlugin(PluginInfo.Guid + "-" + PluginInfo.Name, PluginInfo.Guid, PluginInfo.Version)]
public class SeleniumPlugin : BaseUnityPlugin
{
	public static ManualLogSource Log { get; private set; } = null!;

	public static class Settings
	{
		public static ConfigEntry<float> DepthLimit { get; set; }

		public static void BindConfig(ConfigFile configFile)
		{
			// The prefix uses this value as the allowed distance above or below each vertex's base
			// height.
			DepthLimit = configFile.Bind("DepthLimit", "Size", 32f, "지형 변형 제한 값.\n추천값 32 (기본값 8)");
		}
	}

	private void Awake()
	{
		Settings.BindConfig(Config);
		new Harmony(PluginInfo.Guid).PatchAll();
		
		Log = Logger;
	}
}

[HarmonyPatch]
public static class Patches
{
	/// <summary>
	/// Resolved once and reused for every levelling call.
	/// </summary>
	private static MethodInfo WorldToVertex = AccessTools.Method(typeof(Heightmap), "WorldToVertex");
	private static MethodInfo SetHeight = AccessTools.Method(typeof(Heightmap), "SetHeight");

	[UsedImplicitly, HarmonyPrefix, HarmonyPatch(typeof(Heightmap), nameof(Heightmap.LevelTerrain))]
	private static bool Heightmap_LevelTerrain(Heightmap __instance, Vector3 worldPos, float radius, bool square, float[] baseHeights, float[] levelOnly, bool playerModifiction)
	{
		// Slots 1 and 2 receive WorldToVertex's out values, so they are read only after Invoke.
		var worldToVertexParams = new object[] { worldPos, 0, 0 };
		WorldToVertex.Invoke(__instance, worldToVertexParams);
		int vertexX = (int)worldToVertexParams[1];
		int vertexY = (int)worldToVertexParams[2];
		Vector3 localPos = worldPos - __instance.transform.position;
		float scaledRadius = radius / __instance.m_scale;
		int vertexRadius = Mathf.CeilToInt(scaledRadius);
		// The row stride for the flat baseHeights and levelOnly arrays, and the upper bound for
		// vertex indices.
		int gridWidth = __instance.m_width + 1;
		Vector2 center = new Vector2(vertexX, vertexY);
		for (int i = vertexY - vertexRadius; i <= vertexY + vertexRadius; ++i)
		{
			for (int j = vertexX - vertexRadius; j <= vertexX + vertexRadius; ++j)
			{
				// A square brush skips the distance test. Vertices outside this heightmap are
				// dropped.
				if ((square || Vector2.Distance(center, new Vector2(j, i)) <= scaledRadius) && j >= 0 && i >= 0 && j < gridWidth && i < gridWidth)
				{
					float y = localPos.y;
					if (playerModifiction)
					{
						float baseHeight = baseHeights[i * gridWidth + j];
						// With base 10, limit 32 and target -40, the clamped height is -22, which
						// is also stored in levelOnly.
						y = levelOnly[i * gridWidth + j] = Mathf.Clamp(y, baseHeight - SeleniumPlugin.Settings.DepthLimit.Value, baseHeight + SeleniumPlugin.Settings.DepthLimit.Value);
					}
					SetHeight.Invoke(__instance, new object[] { j, i, y });
				}
			}
		}
		// Returning false skips the original method.
		return false;
	}
}

public static class PluginInfo
{
	public const string Name = "VelriVik";
	public const string Guid = "SeleniumOpenDepth";
	public const string Version = "1.0";
}
