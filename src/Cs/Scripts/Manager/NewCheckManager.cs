/*
 * Holds five "something new" flags for random boxes, heroes, bag, mail and achievements, all
 * cleared on Awake and settable by any caller; AchievementManager sets IsNewAchievement.
 */
using UnityEngine;

public class NewCheckManager : MonoBehaviour
{
    public static NewCheckManager Inst { get; private set; }

    public bool IsNewRandomBox { get; set; }
    public bool IsNewHero { get; set; }
    public bool IsNewBag { get; set; }
    public bool IsNewMail { get; set; }
    public bool IsNewAchievement { get; set; }

    void Awake()
    {
        Inst = this;

        IsNewRandomBox = false;
        IsNewHero = false;
        IsNewBag = false;
        IsNewMail = false;
        IsNewAchievement = false;
    }
}
