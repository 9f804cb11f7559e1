// Stand-in for Unity's AssetBundle Manager sample (not available): bundles are loaded by the game's own AssetBundleInstance; unloading is only logged.
using UnityEngine;

namespace AssetBundles
{
	public class AssetBundleManager
	{
		public static void UnloadAssetBundle(string assetBundleName) => Debug.Log("[assetbundle] unload " + assetBundleName);
	}
}
