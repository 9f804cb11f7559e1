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
		var main_camera = camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 3f, -15f);
		camera.AddComponent<Camera_Move>();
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
			typeof(ProjectileManager), typeof(MonsterManager), typeof(MonsterSpawnManager), typeof(InfiniteSpawnManager),
			typeof(BossSpawnManager), typeof(GimmickManager), typeof(GimmickEffectManager), typeof(ComboChainManager),
			typeof(NarrationManager), typeof(DebuffManager), typeof(HeadUI), typeof(DebuffUI) })
		{
			Make(type.Name, managers).AddComponent(type);
		}
		foreach (var manager in managers.GetComponentsInChildren<MonoBehaviour>(true)) Tools.Settings(manager);

		// the project's layer collision matrix: monster and boss weapons reach only the hero; the hero's weapon skips plain objects and weapons
		foreach (string layer in new[] { "Default", "hero_weapon", "monster", "boss", "semiboss", "monster_weapon", "boss_weapon", "gimmick_box" })
			foreach (string weapon in new[] { "monster_weapon", "boss_weapon" })
				Physics.IgnoreLayerCollision(LayerMask.NameToLayer(layer), LayerMask.NameToLayer(weapon));
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("hero_weapon"), 0);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("hero_weapon"), LayerMask.NameToLayer("hero_weapon"));

		// in-game: the joystick the hero looks up by tag, the coin spawner, the combo counter under layer 3
		Make("joystick", layer_1).AddComponent<UIJoystick>().gameObject.tag = "joystic";
		var coin_creator = Make("CoinCreator", managers).AddComponent<CoinCreator>();
		coin_creator._origin_coin = Make("coin", coin_creator.gameObject);
		coin_creator._origin_coin2 = Make("coin2", coin_creator.gameObject);
		foreach (var coin in new[] { coin_creator._origin_coin, coin_creator._origin_coin2 })
		{
			coin.AddComponent<MeshRenderer>();
			coin.AddComponent<TrailRenderer>();
			coin.AddComponent<Rigidbody>();
		}
		coin_creator._main_camera = main_camera;
		coin_creator._ngui_camera = ngui_camera;
		var combo_back = Make("combo_back", layer_3);
		Make("number", Make("combo_count", combo_back)).AddComponent<UILabel>();
		Make("Remain", combo_back).AddComponent<UILabel>();
		Make("Label", Make("combo_attack", combo_back)).AddComponent<UILabel>();
		var playmaker = Make("PlaymakerManager", managers).AddComponent<PlaymakerManager>();
		playmaker.numeric_combo_back = combo_back;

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
