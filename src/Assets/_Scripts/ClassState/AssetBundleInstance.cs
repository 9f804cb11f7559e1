using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 에셋번들에서 프리팹을 만들고 표(ScriptableObject)를 읽어 들인다. 연 번들은 캐시한다
public class AssetBundleInstance : MonoBehaviour
{
	private Dictionary<string, AssetBundle> _dic_asset_bundle = new Dictionary<string, AssetBundle>();

	public static AssetBundleInstance Inst { get; private set; }

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	// 번들을 열어 에셋이 있는지만 확인한다. 있을 때만 콜백
	public IEnumerator LoadAssetbundleAsync(string asset_bundle_name, string asset_name, System.Action<string, string> callback)
	{
		yield return null;

		AssetBundle asset_bundle = getAssetBundle(asset_bundle_name);
		if (asset_bundle == null || false == asset_bundle.Contains(asset_name))
		{
			Debug.LogError(string.Format("AssetBundleInstance : {0} / {1} not found", asset_bundle_name, asset_name));
			yield break;
		}

		callback(asset_bundle_name, asset_name);
	}

	// 프리팹을 만들어 에셋 이름을 붙여 넘긴다 (부모는 받는 쪽에서 정한다)
	public IEnumerator InstantiateGameObjectAsync(string asset_bundle_name, string asset_name, System.Action<GameObject, string, string> callback)
	{
		yield return null;

		GameObject prefab = loadAsset<GameObject>(asset_bundle_name, asset_name);
		if (prefab == null)
			yield break;

		GameObject obj = Instantiate(prefab);
		obj.name = asset_name;

		callback(obj, asset_bundle_name, asset_name);
	}

	// 표 : 번들의 TextAsset 을 읽어 T 를 만들고 SetData 로 채운다
	public IEnumerator LoadSpecificAssetBundleAync<T>(string asset_bundle_name, string asset_name, System.Action<T> callback) where T : ScriptableObject
	{
		yield return null;

		TextAsset text_asset = loadAsset<TextAsset>(asset_bundle_name, asset_name);
		if (text_asset == null)
			yield break;

		T scriptable_object = ScriptableObject.CreateInstance<T>();
		scriptable_object.name = asset_name;

		IScriptableObject data = scriptable_object as IScriptableObject;
		if (data != null)
			data.SetData(text_asset.text);

		callback(scriptable_object);
	}

	private AssetBundle getAssetBundle(string asset_bundle_name)
	{
		AssetBundle asset_bundle;
		if (false == _dic_asset_bundle.TryGetValue(asset_bundle_name, out asset_bundle))
		{
			asset_bundle = AssetBundle.LoadFromFile(asset_bundle_name);
			if (asset_bundle != null)
				_dic_asset_bundle.Add(asset_bundle_name, asset_bundle);
		}
		return asset_bundle;
	}

	private T loadAsset<T>(string asset_bundle_name, string asset_name) where T : Object
	{
		AssetBundle asset_bundle = getAssetBundle(asset_bundle_name);
		T asset = (asset_bundle == null) ? null : asset_bundle.LoadAsset<T>(asset_name);
		if (asset == null)
			Debug.LogError(string.Format("AssetBundleInstance : {0} / {1} not found", asset_bundle_name, asset_name));
		return asset;
	}
}
