// The game's part: starts the plugin and levels a flat heightmap as a player does.
using System;
using System.Linq;
using BepInEx.Bootstrap;
using SeleniumOpenDepth;
using UnityEngine;

Chainloader.Start<SeleniumPlugin>();
var heightmap = new Heightmap();
var size = heightmap.m_width + 1;
var n = Array.ConvertAll(args[..4], float.Parse);
heightmap.LevelTerrain(new Vector3(n[0], n[2], n[1]), n[3], args is [.., "square"], new float[size * size], new float[size * size], true);
foreach (var row in heightmap.m_heights.Chunk(size))
	Console.WriteLine(string.Join(" ", row));
