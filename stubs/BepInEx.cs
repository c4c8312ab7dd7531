// Stand-in for the BepInEx mod loader: the plugin's base, its config file and the loader's start.
using System;
using System.IO;
using System.Reflection;

namespace BepInEx
{
	public class BepInPlugin : Attribute
	{
		public string GUID;

		public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
	}

	public class BaseUnityPlugin : UnityEngine.MonoBehaviour
	{
		protected Configuration.ConfigFile Config;
		protected Logging.ManualLogSource Logger = new();

		public BaseUnityPlugin() => Config = new(GetType().GetCustomAttribute<BepInPlugin>()!.GUID + ".cfg");
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource;
}

namespace BepInEx.Configuration
{
	public class ConfigEntry<T>
	{
		public T Value;
	}

	public class ConfigFile(string path)
	{
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
		{
			var inSection = false;
			foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : [])
			{
				if (line.StartsWith('['))
					inSection = line == $"[{section}]";
				else if (inSection && line.Split('=') is [var name, var value] && name.Trim() == key)
					return new() { Value = (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture) };
			}
			File.AppendAllText(path, FormattableString.Invariant($"[{section}]\n## {description.Replace("\n", "\n## ")}\n{key} = {defaultValue}\n"));
			return new() { Value = defaultValue };
		}
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		/// <summary>
		/// Builds T and invokes its Awake directly, unlike BepInEx, which finds plugins by scanning
		/// assemblies.
		/// </summary>
		public static void Start<T>() where T : BaseUnityPlugin, new() => typeof(T).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(new T(), null);
	}
}
