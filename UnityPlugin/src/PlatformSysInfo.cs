/*
 * Caches the build configuration, bundle identifier and bundle version in static fields so other
 * code can read them without calling the plugin again. GetSysInfos fills the last two from
 * PluginTool.Singleton, so it belongs after PluginTool.Init; before that the plugin returns empty
 * strings, which get cached and logged.
 */
using UnityPlugin;

public class PlatformSysInfo
{
	public static void GetSysInfos() {
		_buildConfiguration = "release";
        _bundleIdentifier   = UnityPlugin.Export.PluginTool.Singleton.GetBundleId();
        Logger.Debug("_bundleIdentifier:" + _bundleIdentifier);
		_bundleVersion      = UnityPlugin.Export.PluginTool.Singleton.GetBundleVersion();
        Logger.Debug("_bundleVersion:" + _bundleVersion);
	}
	
	static private string _buildConfiguration;
	static private string _bundleIdentifier;
	static private string _bundleVersion;
	
	private const string _platformUnknownInfo = "Platform_Fix_Error";
	
	public static string GetBuildConfiguration() { return _buildConfiguration; }
	public static string GetBundleIdentifier() { return _bundleIdentifier; }
	public static string GetBundleVersion() { return _bundleVersion; }
	
	public static char GetBuildConfCode() {
		// Returns 'E' when the configuration is null or empty, otherwise its first character, e.g.
		// 'r' for the "release" value GetSysInfos stores.
		if (null == _buildConfiguration || string.IsNullOrEmpty(_buildConfiguration)) { return 'E'; }
		else return _buildConfiguration[0];
	}
	
	public static void SetBuildConfiguration(string bc) { _buildConfiguration = bc; }
	public static void SetBundleIdentifier(string bi) { _bundleIdentifier = bi; }
	public static void SetBundleVersion(string bv) { _bundleVersion = bv; }
}
