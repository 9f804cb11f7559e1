/*
 * Shows a rising combo counter: each hit reported through ActiveComboUI bumps the static combo
 * count, which other code can read along with the best combo and the attack ratio. Each hit gets a
 * number object, either taken from a pool of finished ones or cloned from a hidden template, and
 * that object is queued. Update releases at most one queued object every 0.1 s, gives it a fading
 * TweenAlpha and adds it to the pool. A gap of more than 3 seconds between hits ends the combo:
 * the next hit restarts the count, and Update hides the background and attack bonus and resets the
 * ratio to 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DevelopeCommon;

public class Menu_Game_NumericCombo : MonoBehaviour {
    public GameObject comboUI_Back;
    private GameObject comboOrigin;
    private GameObject Remain;
    private GameObject ComboAttack;
    private UILabel lb_combo_attack;
    private float pop_time;
    /// <summary>
    /// Minimum time between showing two queued numbers, compared against pop_time in Update.
    /// </summary>
    private float cycle_time = 0.1f;
    private float prevTime;
    /// <summary>
    /// Numbers created by ActiveComboUI that Update has not shown yet; drained one per cycle_time.
    /// </summary>
    private Queue<GameObject> combo_queue = new Queue<GameObject>();

    public static int combo_count;
    public static int max_combo_count; 
    public static float combo_attack_ratio;
    /// <summary>
    /// Numbers already shown; an entry can be reused once its Combo_Player.end is set and its
    /// TweenAlpha has been removed.
    /// </summary>
    private List<GameObject> recycle_pool = new List<GameObject>();
    
    /// <summary>
    /// Finds the template, the remaining-count label and the attack bonus under a fixed UI
    /// Root_Layer3 path and hides them. The template stays inactive and is only cloned.
    /// </summary>
    public void Start () {
        pop_time = Time.time;
        comboOrigin = GameObject.Find("UI Root_Layer3/combo_back/combo_count").gameObject;
        comboOrigin.SetActive(false);
        Remain = GameObject.Find("UI Root_Layer3/combo_back/Remain").gameObject;
        Remain.SetActive(false);
        ComboAttack = GameObject.Find("UI Root_Layer3/combo_back/combo_attack").gameObject;
        ComboAttack.SetActive(false);
        lb_combo_attack = GameObject.Find("UI Root_Layer3/combo_back/combo_attack/Label").gameObject.GetComponent<UILabel>();
        
        combo_attack_ratio = 1.0f;
    }
    
    public void ShowComboAttack()
    { 
        // The bonus only changes at exactly these counts, so the ratio set at 30 (1.03) holds
        // through 49 until 50 raises it to 1.05. Counts above 150 keep 1.15 until the combo times
        // out.
        if (combo_count == 30 || combo_count == 50 || combo_count == 70 || combo_count == 100 || combo_count == 150)
        {
            ComboAttack.SetActive(true);

            switch (combo_count)
            {
                case 30:
                    lb_combo_attack.text = "3%";
                    combo_attack_ratio = 1.03f;
                    break;
                case 50:
                    lb_combo_attack.text = "5%";
                    combo_attack_ratio = 1.05f;
                    break;
                case 70:
                    lb_combo_attack.text = "7%";
                    combo_attack_ratio = 1.07f;
                    break;
                case 100:
                    lb_combo_attack.text = "10%";
                    combo_attack_ratio = 1.10f;
                    break;
                case 150:
                    lb_combo_attack.text = "15%";
                    combo_attack_ratio = 1.15f;
                    break;
            }
            
        }
    }


    public void ActiveComboUI ()	
    {
        // More than 3 s since the last hit: keep the best count, restart from zero, and mark every
        // pooled number as ended with its fade removed, so all of them can be reused right away.
        if (prevTime + 3.0f < Time.time)
        {
            if (max_combo_count < combo_count)
            {
                max_combo_count = combo_count;
            }
            combo_count = 0;
            for (int i = 0; i < recycle_pool.Count; i++)
            {
                if (recycle_pool[i].transform.Find("number").gameObject.GetComponent<TweenAlpha>() != null)
                {
                    GameObject.Destroy(recycle_pool[i].transform.Find("number").gameObject.GetComponent<TweenAlpha>());
                }
                recycle_pool[i].transform.Find("number").gameObject.GetComponent<Combo_Player>().end = true;
            }
        }
       
        

        // After a reset this makes the count 1, which is when the background is shown again.
        combo_count++;

        if (combo_count == 1)
        {
            comboUI_Back.SetActive(true);
        }

        ShowComboAttack();

        prevTime = Time.time;
        
        GameObject newObj = null;
        
        if (recycle_pool.Count > 0)
        {
            bool b_recycle = false;

            // Takes the first pooled number that has ended and lost its fade; if none qualifies, a
            // new clone of the template is made instead.
            for (int i = 0; i < recycle_pool.Count; i++)
            {
                newObj = recycle_pool[i];
                if (newObj.transform.Find("number").gameObject.GetComponent<Combo_Player>().end &&
                     newObj.transform.Find("number").gameObject.GetComponent<TweenAlpha>() == null)
                {
                    b_recycle = true;

                    newObj.transform.Find("number").gameObject.GetComponent<Combo_Player>().end = false;
                    break;
                }
            }
            if (!b_recycle)
            {
                newObj = GameObject.Instantiate(comboOrigin);
            }
        }
        else
        {
             newObj = GameObject.Instantiate(comboOrigin);
        }

        // The clone or reused object gets the template's parent, a fixed scale and position, and
        // the current count as its text, then waits in the queue for Update.
        newObj.name = "combo_object_" + combo_count;
        newObj.transform.parent = comboOrigin.transform.parent;
        newObj.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
        newObj.transform.localPosition = new Vector3(-153f, -2f, 0f);
        newObj.transform.Find("number").gameObject.GetComponent<UILabel>().text = string.Format("{0}", combo_count);
        combo_queue.Enqueue (newObj);
    }

    public void Update()
    {
        // Uses the same 3 s window as ActiveComboUI, so the UI and the bonus ratio drop as soon as
        // hits stop rather than at the next hit.
        if(prevTime + 3.0f < Time.time)
        {
            comboUI_Back.SetActive(false);
            ComboAttack.SetActive(false);
            combo_attack_ratio = 1.0f;
        }

        // Three hits reported within one frame queue three numbers, which then appear about 0.1 s
        // apart.
        if (pop_time + cycle_time < Time.time && combo_queue.Count > 0)
        {
            GameObject obj = combo_queue.Dequeue();
            if (obj.transform.Find("number").gameObject.GetComponent<TweenAlpha>() == null)
            {
                obj.transform.Find("number").gameObject.AddComponent<TweenAlpha>();
            }
             if (obj.transform.Find("number").gameObject.GetComponent<Combo_Player>() == null)
            {
                obj.transform.Find("number").gameObject.AddComponent<Combo_Player>();
            }
            TweenAlpha ta = obj.transform.Find("number").gameObject.GetComponent<TweenAlpha>();
            ta.from = 1.0f;
            ta.to = 0.0f;
            ta.duration = 0.35f;
            obj.SetActive(true);
            pop_time = Time.time;
            recycle_pool.Add(obj);
        }

        // Strips the fade from ended numbers so ActiveComboUI can reuse them, and records in b
        // whether any number is still playing.
        bool b = false;
        for (int i =0; i <recycle_pool.Count; i++) {

            if (recycle_pool[i].transform.Find("number").gameObject.GetComponent<Combo_Player>().end)
            {
                if (recycle_pool[i].transform.Find("number").gameObject.GetComponent<TweenAlpha>() != null)
                {
                    GameObject.Destroy(recycle_pool[i].transform.Find("number").gameObject.GetComponent<TweenAlpha>());
                }
            }
            else
            {
                b = true;
            }
        }

        if (Remain != null)
        {
            // The remaining-count label shows the count only when no number is still playing,
            // which includes the case where nothing has been shown yet.
            if (!b)
            {
                Remain.SetActive(true);
                Remain.GetComponent<UILabel>().text = combo_count.ToString();
            }
            else
            {
                Remain.SetActive(false);
            }
        }

    }
}
