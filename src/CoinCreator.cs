/*
 * Spawns coin objects from two hidden template objects, one for coins moved by a Rigidbody and one
 * without. SpawnCoin only queues Coin_Info requests with a start time. Update then creates at most
 * one coin per frame from the first due request, so a large burst comes out over many frames.
 * MakeCoin reuses an idle pooled Coin of the same physics mode or clones the matching template. It
 * then initializes the coin with the cameras, the target sprite and the hero and pet transforms,
 * and gives physics coins a random push. Reset_Start and Reset_Exit both stop every pooled coin.
 */
using UnityEngine;
using System;
using DevelopeCommon;
using System.Collections.Generic;

public class CoinCreator : MonoBehaviour
{
	public GameObject _origin_coin;
	public GameObject _origin_coin2;
	public Camera _main_camera;
	public Camera _ngui_camera;
	public UISprite _coin_target_sprite;
	Transform _transform;
	public int _test_coin_spawn_count = 30;
	public float _spread_x_value = 0.3f;
	public float _force_min_y = 100f;
	public float _force_max_y = 700f;
	List<Coin> _list_coin = new List<Coin>();
	List<Coin_Info> _stack_coin = new List<Coin_Info>();

	public static CoinCreator Inst { get; private set; }

	public int GetCoinStackCount()
	{
		return _stack_coin.Count;
	}

	void Awake()
	{
		Inst = this;

		// Templates stay inactive and serve only as clone sources; each clone is activated after
		// it is instantiated.
		_origin_coin.SetActive(false);
		_origin_coin2.SetActive(false);

		_transform = GetComponent<Transform>();
	}
	// Use this for initialization
	void Start()
	{

	}

	public void Reset_Start()
	{
		allStop();
	}

	public void Reset_Exit()
	{
		allStop();
	}

	void allStop()
	{
		for (int i = 0; i < _list_coin.Count; i++)
		{
			_list_coin[i].Stop();
			_list_coin[i].Reset_GameOver();
		}
	}

	public void SetCoinTargetSprite(UISprite coin_sprite)
	{
		_coin_target_sprite = coin_sprite;
	}

	// Update is called once per frame
	void Update()
	{
		if (_stack_coin.Count > 0)
		{
			Coin_Info coin_info = null;
			for (int i = 0; i < _stack_coin.Count; i++)
			{
				// Scans in list order and takes the first request whose start time lies more than
				// 0.02 s in the past; requests that are not yet due are skipped, not waited on.
				if (_stack_coin[i]._coin_effect_start_time + 0.02f < Time.time)
				{
					coin_info = _stack_coin[i];
					break;
				}
			}

			if (coin_info != null)
			{
				MakeCoin(coin_info._pos, coin_info._Isphysics, coin_info._power);
				_stack_coin.Remove(coin_info);
			}
		}
	}

	void MakeCoin(Vector3 pos, bool Isphysics, float power)
	{
		//사용가능한 코드가 있다면 사용합니다 없다면 생성합니다
		Coin coin = null;
		for (int i = 0; i < _list_coin.Count; i++)
		{
			// The loop does not break, so when several idle coins of the matching mode exist, the
			// last one in the list is reused.
			if (_list_coin[i].Is_Using == false)
			{
				if (Isphysics == true && _list_coin[i].Is_Physics == true)
				{
					coin = _list_coin[i];
				}
				else if (Isphysics == false && _list_coin[i].Is_Physics == false)
				{
					coin = _list_coin[i];
				}
			}
		}


		if (coin == null)
		{
			Transform obj = null;

			if (Isphysics == false)
			{
				obj = DevCommon.InstantiateFromMemory(_origin_coin.transform, "coin", pos, Quaternion.identity, _transform);
			}
			else
			{
				obj = DevCommon.InstantiateFromMemory(_origin_coin2.transform, "coin2", pos, Quaternion.identity, _transform);
			}

			obj.gameObject.SetActive(true);
			coin = obj.gameObject.AddComponent<Coin>();
			coin.Is_Physics = Isphysics;
			_list_coin.Add(coin);
		}

		coin.Init(_main_camera, _ngui_camera, _coin_target_sprite, pos, MainGame.Inst.HeroMain.PetRef.TransformRef, MainGame.Inst.HeroMain.TransformRef);

		if (Isphysics == true)
		{
			Rigidbody rigidbody = coin.RigidBodyRef;
			float mass = rigidbody.mass;
			// The y force scales with mass and power; x is drawn from a range set by that y and is
			// then multiplied by power again. For example, mass 1, power 2 and a random 400 give y
			// 800 and x within ±480.
			float add_force_y = UnityEngine.Random.Range(_force_min_y, _force_max_y) * mass * power;
			float add_force_x = UnityEngine.Random.Range(-add_force_y * _spread_x_value, add_force_y * _spread_x_value) * power;

			rigidbody.AddForce(new Vector3(add_force_x, add_force_y, 0f));
		}
	}

	//pos : 스폰 월드좌표
	//count : 생산할 코인량
	public void SpawnCoin(Vector3 pos, int count, bool Isphysics, float power = 1f)
	{
		if (count == 0)
		{
			return;
		}

		// Bursts above five are staggered. With count 40, indices 0–16 (17 coins) are due now,
		// 17–32 (16 coins) after 1.5 s, and 33–39 (7 coins) after 2.5 s.
		if (count > 5)
		{
			for (int i = 0; i < count; i++)
			{
				Coin_Info coin_info = new Coin_Info();
				coin_info._pos = pos;
				coin_info._Isphysics = Isphysics;
				coin_info._power = power;

				if (i > 16 && i <= 32)
				{
					coin_info._coin_effect_start_time = Time.time + 1.5f;
				}
				else if (i > 32)
				{
					coin_info._coin_effect_start_time = Time.time + 2.5f;
				}
				else
				{
					coin_info._coin_effect_start_time = Time.time;
				}

				_stack_coin.Add(coin_info);
			}
		}
		else
		{
			for (int i = 0; i < count; i++)
			{
				Coin_Info coin_info = new Coin_Info();
				coin_info._pos = pos;
				coin_info._Isphysics = Isphysics;
				coin_info._power = power;
				coin_info._coin_effect_start_time = Time.time;

				_stack_coin.Add(coin_info);
			}
		}
	}

	public class Coin_Info
	{
		public Vector3 _pos;
		public bool _Isphysics;
		public float _power;
		public float _coin_effect_start_time;
	}
}
