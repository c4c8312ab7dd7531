using System.IO;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

namespace SeleniumOpenDepth;

public class PluginTests
{
	const string ConfigPath = "SeleniumOpenDepth-VelriVik.cfg";
	/// <summary>
	/// Indices into the 33 by 33 (1089) height arrays: Centre is 16*33+16 = 544, Corner is 19*33+19
	/// = 646.
	/// </summary>
	const int Centre = 16 * 33 + 16, Corner = 19 * 33 + 19;

	public PluginTests()
	{
		// Without this, a file edited by another test, such as one with Size = 5, would be read in
		// place of the default.
		File.Delete(ConfigPath);
		Chainloader.Start<SeleniumPlugin>();
	}

	[Fact]
	public void ReadsDepthLimitFromConfigFile()
	{
		Assert.Matches(@"\[DepthLimit]\n(##.*\n)*Size = 32\n", File.ReadAllText(ConfigPath));
		Assert.Equal(32, SeleniumPlugin.Settings.DepthLimit.Value);
		File.WriteAllText(ConfigPath, "[DepthLimit]\nSize = 5");
		Chainloader.Start<SeleniumPlugin>();
		Assert.Equal(5, SeleniumPlugin.Settings.DepthLimit.Value);
	}

	[Fact]
	public void LevelsTerrainWithinDepthLimit()
	{
		var levelOnly = new float[1089];
		var circle = Level(0, false, levelOnly);
		Assert.Equal<float>([32, 32, 0], [circle[Centre], levelOnly[Centre], circle[Corner]]);
		Assert.Equal(32, Level(0, true, levelOnly)[Corner]);
		Assert.Equal(50, Level(0, false, null)[Centre]);
		Assert.Equal<float>([32, 32, 32, 32, 0], Level(-16, false, levelOnly)[..5]);
	}

	static float[] Level(float x, bool square, float[] levelOnly)
	{
		var heightmap = new Heightmap();
		// A null levelOnly also passes false as the last argument.
		heightmap.LevelTerrain(new Vector3(x, 50, x), 3, square, new float[1089], levelOnly, levelOnly != null);
		return heightmap.m_heights;
	}
}
