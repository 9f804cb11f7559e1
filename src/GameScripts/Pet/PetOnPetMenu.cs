/*
 * Displays a pet model inside the NGUI3 menu layer. Awake caches the transform and Animation and
 * calls ResetSahder. The Start coroutine waits until the end of the first frame, moves every layer
 * to NGUI3, and turns the model 45 degrees on Y. It then sets the scale and position by Pet_Type
 * and marks loading as complete. Update does nothing until then; after that it accumulates time
 * until it passes _ani_length and sets the idle-entry flag.
 */
using DevelopeCommon;
using UnityEngine;
using System.Collections;

public class PetOnPetMenu : MonoBehaviour
{
    private Transform _transform;
    private Animation _animation;

    /// <summary>
    /// The setter is public and the getter private. Start reads this value only after the first
    /// end-of-frame wait, so it must be assigned before then.
    /// </summary>
    public ITEM_TYPE Pet_Type { private get; set; }

    private string _idle_ani = string.Empty;
    private const float _y_rot_speed = 0.3f;

    private float _ani_length;
    private float _time_accum;

    private bool _is_loading_complete;
    private bool _is_ani_start_ani_end;//Idle Ani로 진입 여부


    void Awake()
    {
        _transform = transform as Transform;
        _animation = GetComponent<Animation>() as Animation;
        DevCommon.ResetSahder(this.gameObject);
    }

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        DevCommon.ChangeAllLayers(this.gameObject, LayerMask.NameToLayer("NGUI3"));

        _transform.transform.localRotation = Quaternion.Euler(new Vector3(0, 45, 0));

		// Each pet type has its own scale and height at the same x and z offsets. A type not
		// listed here keeps its prefab scale and position.
		if (Pet_Type == ITEM_TYPE.PET_1) {
			transform.transform.localScale = Vector3.one * 250f;
			_transform.localPosition = new Vector3 (200, 65, -200);
		}

		if (Pet_Type == ITEM_TYPE.PET_2) {
			transform.transform.localScale = Vector3.one * 250f;
			_transform.localPosition = new Vector3 (200, 40, -200);
		}

		if (Pet_Type == ITEM_TYPE.PET_3) {
			transform.transform.localScale = Vector3.one * 120f;
			_transform.localPosition = new Vector3 (200, 90, -200);
		}

		if (Pet_Type == ITEM_TYPE.PET_4) {
			transform.transform.localScale = Vector3.one * 7;
			_transform.localPosition = new Vector3 (200, 70, -200);
		}

        _time_accum = 0;
        _is_ani_start_ani_end = false;
        _is_loading_complete = true;
    }



    // Update is called once per frame
    void Update()
    {
        // Update stays idle until Start has finished placing the model.
        if (!_is_loading_complete)
        {
            return;
        }

        if (!_is_ani_start_ani_end)
        {
            _time_accum += Time.deltaTime;
            // Once the accumulated time passes _ani_length the flag is set and the time stops
            // accumulating.
            if (_time_accum > _ani_length)
            {
                _is_ani_start_ani_end = true;
            }
        }
    }
}
