/*
 * While play is on, shows one object from Objs at a time and moves to the next every 0.1 s,
 * wrapping around to the first. GetNPCSelect turns the shown index into a GAWI_BAWI_BO value by
 * adding one, so index 0 gives enum value 1.
 */
using UnityEngine;

public class Gawibawibo_Rotate : MonoBehaviour {

    public GameObject[] Objs;

    public UISprite result_effect;
    public UISprite result_gawi, result_bawi, result_bo;
    float ChangeTime;
    bool IsPlay;
    int cur_idx = 0;

	// Use this for initialization
	void Start () {
        ChangeTime = Time.time;
    }

    public void SetPlay(bool play)
    {
        IsPlay = play;
    }

    public Menu_MainMenu_Gawibawibo.GAWI_BAWI_BO GetNPCSelect()
    {
        return (Menu_MainMenu_Gawibawibo.GAWI_BAWI_BO)(cur_idx+1);
    }

	// Update is called once per frame
	void Update () {
        if (IsPlay &&ChangeTime + 0.1f < Time.time)
        {
            for (int i = 0; i < Objs.Length; i++)
            {
                Objs[i].SetActive(false);
            }

            // The first step after play starts moves from index 0 to 1.
            cur_idx++;

            if (cur_idx >= Objs.Length)
            {
                cur_idx = 0;
            }

            Objs[cur_idx].SetActive(true);

            ChangeTime = Time.time;
        }
    }
}
