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

		// 배열이면 SetData, 객체이면 시트 이름(SetAnimationSettingData ...)마다 그 메소드로 읽는다
		JSONObject json = new JSONObject(text_asset.text);
		if (json.type == JSONObject.Type.OBJECT)
		{
			createRows(scriptable_object, json.list[0].list.Count);
			for (int i = 0; i < json.keys.Count; i++)
				callSetter(scriptable_object, json.keys[i], json.list[i].Print());
		}
		else
		{
			callSetter(scriptable_object, "SetData", text_asset.text);
		}

		callback(scriptable_object);
	}

	private void callSetter(ScriptableObject scriptable_object, string setter_name, string json_data_txt)
	{
		System.Reflection.MethodInfo setter = scriptable_object.GetType().GetMethod(setter_name, new System.Type[] { typeof(string) });
		if (setter == null)
			Debug.LogError(string.Format("AssetBundleInstance : {0}.{1} not found", scriptable_object.GetType().Name, setter_name));
		else
			setter.Invoke(scriptable_object, new object[] { json_data_txt });
	}

	// 시트가 채우기만 하는 표(Scriptable_Hero)는 임포터가 행을 먼저 만들어 두었다
	private void createRows(ScriptableObject scriptable_object, int count)
	{
		System.Reflection.FieldInfo rows = scriptable_object.GetType().GetField("_arr_data");
		if (rows == null || rows.GetValue(scriptable_object) != null || !rows.FieldType.IsArray)
			return;
		System.Array arr = System.Array.CreateInstance(rows.FieldType.GetElementType(), count);
		for (int i = 0; i < count; i++)
			arr.SetValue(System.Activator.CreateInstance(rows.FieldType.GetElementType()), i);
		rows.SetValue(scriptable_object, arr);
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
