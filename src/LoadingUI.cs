/*
 * Loading screen singleton that fades its panel in or out and drives a progress gauge. Show sets
 * the fade direction and duration, and Update moves alpha toward 1 or 0 at 1/_show_time per
 * second, deactivating the object when a fade-out ends. SetMaxLoadingCount must come first: it
 * resets progress and starts the gauge coroutine, after which SetLoading reports completed steps.
 * Reaching the maximum schedules a delayed callback that sets COMPLETE, which IsCompleted reports
 * and which ends the gauge coroutine.
 */
using UnityEngine;
using DevelopeCommon;
using System.Collections.Generic;
using System.Collections;
using System;

public class LoadingUI : MonoBehaviour
{
    //State
    float _show_time;
    /// <summary>
    /// Target fill from the latest SetLoading call; _follow_fill_amount is the displayed value
    /// easing toward it.
    /// </summary>
    float _cur_fill_amount;
    float _follow_fill_amount;
    LOADING_STATUS _loading_status;
    int _max_loading_count = 3;
    bool _is_show = true;
    float _alpha = 1f;
    Coroutine _loading_gauge_coroutine;

    //Assets
    public UIPanel _local_ui_panel;
    public UISprite local_s_loading_gauge;
    public UILabel local_l_loading_percent;
    public UILabel local_l_title;
    GameObject _gameobject;

    //Singleton
    public static LoadingUI Inst { get; protected set; }

    //Function
    public LOADING_STATUS GetLoadingStatus()
    {
        return _loading_status;
    }


    //Unity - Awake
    void Awake()
    {
        Inst = this;
        _gameobject = this.gameObject;
        // Hides instantly on creation, leaving the object inactive until Show(true) is called.
        Show(false, 0f);
    }

    //방어코드
    //커스텀디스트럭터 - 소멸자
    public void OnDestroy()
    {
        Inst = null;
    }

    //Unity - Start
    void Start()
    {
    }

    //Unity - Update
    void Update()
    {
        // A zero time means Show already set alpha directly, so no fade runs.
        if (_show_time == 0f)
        {
            return;
        }

        if (_is_show == true)
        {
            // With _show_time 0.5 and a 0.016 s frame, alpha rises 0.032 per frame and reaches 1
            // after about 31 frames.
            _alpha += Time.deltaTime / _show_time;
            _alpha = Mathf.Min(_alpha, 1f);
        }
        else
        {
            _alpha -= Time.deltaTime / _show_time;
            _alpha = Mathf.Max(_alpha, 0f);

            if(_alpha == 0f)
            {
                // Deactivating the object also stops Update, so the fade ends here.
                setActive(false);
            }
        }

        _local_ui_panel.alpha = _alpha;
    }

    int _debug_count;
    public const float LOADING_COMPLETE_DELAY_TIME = 0.5f;

    //화면 백그라운드 이미지 처리 - 랜덤
    public GameObject back1;
    public GameObject back2;
    public GameObject back3;
    public GameObject back4;
    public GameObject back5;

    private void OnEnable()
    {
        back1.SetActive(false);
        back2.SetActive(false);
        back3.SetActive(false);
        back4.SetActive(false);
        back5.SetActive(false);
        
        // The upper bound is exclusive, so iRND is 1 to 5 and exactly one background shows each
        // time the object is enabled.
        var iRND = UnityEngine.Random.Range(1, 6);

        switch (iRND)
        {
            case 1:
                back1.SetActive(true);
                break;
            case 2:
                back2.SetActive(true);
                break;
            case 3:
                back3.SetActive(true);
                break;
            case 4:
                back4.SetActive(true);
                break;
            case 5:
                back5.SetActive(true);
                break;
        }
    }

    public void Show(bool is_show, float time = 0f)
    {
        _is_show = is_show;
        _show_time = time;

        if (_is_show == true)
        {
            setActive(true);

            if (time == 0f)
            {
                _alpha = 1f;
            }
            else
            {
                _alpha = 0f;
            }
        }
        else
        {
            if (time == 0f)
            {
                _alpha = 0f;
                setActive(false);
            }
            else
            {
                _alpha = 1f;
            }
        }

        _local_ui_panel.alpha = _alpha;
    }

    public void SetMaxLoadingCount(int count)
    {
        // A completion callback may still be pending from the previous run; cancelling it keeps it
        // from marking this new run complete.
        if (_loading_status == LOADING_STATUS.LOAINDG)
        {
            DelayFunCallScale.Inst.Cancel(Delayed_Completed);
        }

        if (_loading_gauge_coroutine != null)
        {
            // Only one gauge coroutine runs at a time.
            StopCoroutine(_loading_gauge_coroutine);
        }

        _loading_status = LOADING_STATUS.READY;
        _max_loading_count = count;
        _follow_fill_amount = 0f;
        _cur_fill_amount = 0f;
        _follow_fill_amount = 0f; ;
        local_s_loading_gauge.fillAmount = 0f;
        local_l_loading_percent.text = string.Empty;
        _debug_count = 0;
        _loading_gauge_coroutine = StartCoroutine(Coroutine_Loading_Gauge());
    }

    public void SetTitle(string title)
    {
        local_l_title.text = title;
    }

    public void SetLoading(int completed_count)
    {
        DevCommon.DevDebug.Assert(completed_count <= _max_loading_count, "로딩 게이지 넘어감 : max = {0} cur = {1}", _max_loading_count, completed_count);
        _loading_status = LOADING_STATUS.LOAINDG;
        // For example, 2 of 3 gives 0.667 and the text 66.7.
        float loading_rate = (float)completed_count / (float)_max_loading_count;
        _cur_fill_amount = loading_rate;
        local_l_loading_percent.text = (loading_rate * 100f).ToString("0.0");

        // Only the exact maximum schedules completion, after LOADING_COMPLETE_DELAY_TIME seconds.
        if(completed_count == _max_loading_count)
        {
            DelayFunCallScale.Inst.CallBack(Delayed_Completed, LOADING_COMPLETE_DELAY_TIME);
        }
    }
    
    void Delayed_Completed(DelayParam obj)
    {
        _loading_status = LOADING_STATUS.COMPLETE;
    }

    IEnumerator Coroutine_Loading_Gauge()
    {
        while(IsCompleted() == false) //status != COMPLETED
        {
            // Halves the remaining gap at each end of frame: moving from 0 toward 1, the gauge
            // shows 0.5, 0.75, 0.875.
            _follow_fill_amount = Mathf.Lerp(_follow_fill_amount, _cur_fill_amount, 0.5f);
            local_s_loading_gauge.fillAmount = _follow_fill_amount;
            _debug_count ++;
            if( _debug_count > 10)
            {
                _debug_count = 0;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public bool IsCompleted()
    {
        return (_loading_status == LOADING_STATUS.COMPLETE);
    }

    void setActive(bool is_active)
    {
        // Skips SetActive when the state already matches.
        if (_gameobject.activeSelf == is_active)
        {
            return;
        }

        _gameobject.SetActive(is_active);
    }
}
