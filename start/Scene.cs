// What the game scene holds, created in code (no engine scene exists here): the cameras, the world root,
// the three NGUI roots, LoadingUI, the managers and MainGame with its three states.
using System;
using UnityEngine;

public static class Scene
{
	// MainGame reads its server address from this setting (GetServerAddr); it points at this machine.
	public static string ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER_ADDR") ?? "127.0.0.1";

	static GameObject Make(string name, GameObject parent)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject Root(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static MainGame Build()
	{
		var camera = Root("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		var world = Root("World");

		var layer_1 = Root("UI Root_Layer1");
		var layer_2 = Root("UI Root_Layer2");
		var layer_3 = Root("UI Root_Layer3");
		var ngui_camera = Make("Camera", layer_1).AddComponent<Camera>();

		var loading = Make("LoadingUI", layer_3);
		var loading_ui = loading.AddComponent<LoadingUI>();
		loading_ui._local_ui_panel = loading.AddComponent<UIPanel>();
		loading_ui.local_s_loading_gauge = Make("gauge", loading).AddComponent<UISprite>();
		loading_ui.local_l_loading_percent = Make("percent", loading).AddComponent<UILabel>();
		loading_ui.local_l_title = Make("title", loading).AddComponent<UILabel>();
		loading_ui.back1 = Make("back1", loading);
		loading_ui.back2 = Make("back2", loading);
		loading_ui.back3 = Make("back3", loading);
		loading_ui.back4 = Make("back4", loading);
		loading_ui.back5 = Make("back5", loading);

		var managers = Root("Managers");
		foreach (var type in new[] {
			typeof(DevelopeCommon.DelayFunCallScale), typeof(DevelopeCommon.DelayFunCallTimeChange), typeof(DelayCallbackManager),
			typeof(AssetBundleInstance), typeof(FxEffectManager), typeof(SavedData), typeof(HeartChargeManager),
			typeof(PluginManager), typeof(GameClient), typeof(PVPClient), typeof(RandomBoxSlotManager), typeof(StageStarSaveManager),
			typeof(PvPCountManager), typeof(NewCheckManager), typeof(AchievementManager), typeof(MissionCountManager),
			typeof(StatGraphData), typeof(EtcGraphData), typeof(AnimationCurveData), typeof(NguiTweenManager),
			typeof(ProjectileManager) })
		{
			Make(type.Name, managers).AddComponent(type);
		}

		var main = Root("MainGame");
		var main_game = main.AddComponent<MainGame>();
		main.AddComponent<UnityAds>();
		main.AddComponent<UnityIAP>();
		main_game._ui_root_layer_1 = layer_1;
		main_game._ui_root_layer_2 = layer_2;
		main_game._ui_root_layer_3 = layer_3;
		main_game._world_root = world;
		main_game._ngui_camera = ngui_camera;
		main_game._server_type = SERVER_TYPE.SERVER_TEST_1;
		main_game._server_test_1 = ServerAddress;
		main_game._state_login = Make("state_login", main).AddComponent<StateLogin>();
		main_game._state_main_menu = Make("state_main_menu", main).AddComponent<StateMainMenu>();
		main_game._state_game = Make("state_game", main).AddComponent<StateGame>();

		foreach (var go in new[] { camera, world, layer_1, layer_2, layer_3, main, managers })
			go.SetActive(true);
		return main_game;
	}
}
