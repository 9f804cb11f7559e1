/*
 * Runs a reusable coin that Init places, marks in use and shows, then after a 2.5 second wait
 * swaps its mesh for a trail and eases it toward the pet transform. When the easing factor reaches
 * 0.4, Stop marks it unused, hides both renderers and zeroes the rigidbody's motion after a
 * physics step. Reset_GameOver clears the pet reference before stopping, so a pending wait ends
 * without the fly-in. Is_Using is the shared flag both coroutines poll to end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Coin : MonoBehaviour
{
	Transform _transform;
	Rigidbody _rigid_body;
	Renderer _renderer;
	Camera _main_camera;
	Camera _ngui_camera;
	UISprite _coin_target_sprite;
	/// <summary>
	/// Easing factor for the fly-in, raised by half of deltaTime each frame and capped at 1.
	/// </summary>
	float _time_accum = 0f;
	float _lift_time = 0f;
	const float MAX_LIFE_TIME = 5f;
	TrailRenderer _trail_renderer;
	bool _is_target_to_move = false;
	Coroutine _process_coroutine;

	Vector3 _cur_pos = Vector3.zero;
	public bool Is_Using { get; private set; }
	public Rigidbody RigidBodyRef { get; private set; }
	public bool Is_Physics = false;
	Transform _pet_tm;
	Transform _hero_tm;

	void Awake()
	{
		_transform = GetComponent<Transform>();
		_rigid_body = GetComponent<Rigidbody>();
		_renderer = GetComponent<Renderer>();
		_trail_renderer = GetComponent<TrailRenderer>();
		_trail_renderer.enabled = false;

		RigidBodyRef = _rigid_body;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void Init(Camera main_camera, Camera ngui_camera, UISprite coin_target_sprite, Vector3 pos, Transform pet_tm, Transform hero_tm)
	{
		_renderer.enabled = true;

		_main_camera = main_camera;
		_ngui_camera = ngui_camera;
		_coin_target_sprite = coin_target_sprite;

		Is_Using = true;
		_time_accum = 0f;
		_cur_pos = pos;
		_transform.position = _cur_pos;
		_lift_time = 0f;
		_is_target_to_move = false;

		_pet_tm = pet_tm;
		_hero_tm = hero_tm;

		_trail_renderer.enabled = false;

		// Stopping the earlier wait loop keeps a re-initialised coin from running two loops at
		// once.
		if (_process_coroutine != null)
		{
			StopCoroutine(_process_coroutine);
		}
		_process_coroutine = StartCoroutine(Coroutine_Process());
	}

	IEnumerator Coroutine_Process()
	{
		// Checked once every 2.5 seconds; the move flag lets only the first pass start the fly-in.
		while (Is_Using)
		{
			float time_interval = 2.5f;
			yield return new WaitForSeconds(time_interval);

			RigidBodyRef.AddForce(new Vector3(0f, 0f, 0f));

			if (_pet_tm == null)
			{
				yield break;
			}

			if (_is_target_to_move == false)
			{
				_trail_renderer.enabled = true;
				_renderer.enabled = false;

				_cur_pos = _transform.position;

				_is_target_to_move = true;

				StartCoroutine(Coroutine_MoveTarget());
			}
		}
	}

	IEnumerator Coroutine_MoveTarget()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();

			if (Is_Using == false)
			{
				yield break;
			}

			// At 60 fps the factor grows about 0.0083 per frame, so it reaches 0.4 after about 0.8
			// seconds. Each frame lerps from the already-moved position, so the coin closes in
			// faster than a linear move.
			_time_accum += Time.deltaTime * 0.5f;
			_time_accum = Mathf.Min(_time_accum, 1f);
			_cur_pos = Vector3.Lerp(_cur_pos, _pet_tm.position, _time_accum);
			_transform.position = _cur_pos;

			if (_time_accum >= 0.4f)
			{
				Stop();
				yield break;
			}
		}
	}

	public void Stop()
	{
		Is_Using = false;
		_renderer.enabled = false;
		_trail_renderer.enabled = false;
		StartCoroutine(Coroutine_Reset());
	}

	public void Reset_GameOver()
	{
		_pet_tm = null;
		Stop();
	}

	IEnumerator Coroutine_Reset()
	{
		//초기화
		yield return new WaitForFixedUpdate();
		// Velocities are zeroed after a physics step so the next Init starts without leftover
		// momentum.
		_rigid_body.velocity = Vector3.zero;
		_rigid_body.angularVelocity = Vector3.zero;
		yield return new WaitForFixedUpdate();
	}
}
