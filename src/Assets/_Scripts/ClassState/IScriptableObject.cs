// 표 데이터(json) 를 읽어 들이는 ScriptableObject. AssetBundleInstance 가 불러올 때 SetData 를 부른다
public interface IScriptableObject
{
}
