/*
 * Manages three random-box slots and stores them with BinaryFormatter in slotInfo.dat. A box is
 * placed in the first empty slot, and its opening time and crown price come from the "random_box"
 * table. StartSlotTimer stamps the seconds-of-day at which a slot's timer began. SetSlotOpen
 * either marks a slot opened, or pays for an immediate open at a price scaled by the remaining
 * time, rolls rewards from the box-kind table, grants them and shows the reward popup.
 * RandomboxCount is rebuilt from the loaded slots and raised each time a box is inserted.
 * _menu_randombox must be assigned before a slot is opened.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DevelopeCommon;
using System;

public class RandomBoxSlotManager : MonoBehaviour
{
    #region instance
    public static RandomBoxSlotManager Inst
    {
        get;
        private set;
    }
    
    void Awake()
    {
        // Three default slots are added before LoadFile runs. A non-empty save file replaces
        // slotlistinfo as a whole, so these defaults only survive when no saved data exists.
        Inst = this;
        slotlistinfo.slotlist.Add(item1);
        slotlistinfo.slotlist.Add(item2);
        slotlistinfo.slotlist.Add(item3);

        slotlistinfo.SlotCount = slotlistinfo.slotlist.Count;

        LoadFile();
    }

    #endregion

    /// <summary>
    /// This holds the reward popup once it has loaded. While it is null, an open loads the popup
    /// asynchronously; after that, the same popup is reused.
    /// </summary>
    private Popup_Randombox_Reward dialog_randombox_reward;

    public Menu_MainMenu_RandomBox _menu_randombox
    {
        get;
        set;
    }

    
    [System.Serializable]
    public class SlotInfo
    {
        /// <summary>
        /// SlotInfo is one slot's state, and BinaryFormatter also writes its private
        /// IsTimerChecking field and the backing field of boxOpenTime.
        /// </summary>
        public SlotBoxKind boxkind;
        
        public bool IsEmpty = true;
        public bool IsOpen = false;

        private bool IsTimerChecking = false;
       
        /// <summary>
        /// Holds the seconds since local midnight at which the timer was started, as set by
        /// StartSlotTimer.
        /// </summary>
        public int boxOpenTime
        {
            get;
            set;
        }

        /// <summary>
        /// openRemainTime is the total time, in seconds, the box takes to open. reqCrown is the
        /// full crown price of an immediate open. Both are loaded from the random_box table when a
        /// box is inserted.
        /// </summary>
        public int openRemainTime = 0;
        public int reqCrown = 0;
        
        /// <summary>
        /// These fields record the wall-clock moment at which StartSlotTimer ran.
        /// </summary>
        public int openDay = 0;
        public int openHour = 0;
        public int openMinute = 0;
        public int openSecond = 0;
        

        public void SetTimeChecking(bool check)
        {
            IsTimerChecking = check;
        }

        public bool GetTimerChecking()
        {
            return IsTimerChecking;
        }
    }

    [System.Serializable]
    private class SlotListInfo
    {
        public List<SlotInfo> slotlist = new List<SlotInfo>();

        /// <summary>
        /// Set to the list size in Awake and to 3 in ClearSaveFile.
        /// </summary>
        public int SlotCount = 0;//이거 한벌로 안쓰는 이유는 나중에 슬롯 추가 문제때문에

    }
    
    private SlotListInfo slotlistinfo = new SlotListInfo();
    /// <summary>
    /// Carries the rolled amounts from SetSlotOpen to the reward popup. The same object is
    /// overwritten on every open.
    /// </summary>
    private Popup_Randombox_Reward.RewardItem _Rewarditem = new Popup_Randombox_Reward.RewardItem();

    /// <summary>
    /// These slots are the ones added in Awake. ClearSaveFile creates new local slots and does not
    /// reassign these fields.
    /// </summary>
    SlotInfo item1 = new SlotInfo();
    SlotInfo item2 = new SlotInfo();
    SlotInfo item3 = new SlotInfo();

    /// <summary>
    /// _boxkind is saved in SetSlotOpen so that OnRandomBoxCallback, which runs later, can still
    /// tell whether a gold box was opened.
    /// </summary>
    int _slotNumber = -1;
    SlotBoxKind _boxkind;

    public Menu_MainMenu_RandomBoxTimer _slot1_Timer;
    public Menu_MainMenu_RandomBoxTimer _slot2_Timer;
    public Menu_MainMenu_RandomBoxTimer _slot3_Timer;

    public int RandomboxCount
    {
        get;
        set;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each assigned slot timer is advanced once per frame, and unassigned timers are skipped.
        if( _slot1_Timer != null )
        {
            _slot1_Timer.DoUpdate();
        }

        if( _slot2_Timer != null )
        {
            _slot2_Timer.DoUpdate();
        }

        if( _slot3_Timer != null )
        {
            _slot3_Timer.DoUpdate();
        }
    }

    public SlotInfo GetSlot( int slotNumber )
    {
        // Returns null when slotNumber is past the end of the list.
        if( slotNumber >= slotlistinfo.slotlist.Count )
        {
            return null ;
        }

        return slotlistinfo.slotlist[slotNumber];
    }

    public void SetSlotTimeStop(int slotNumber)
    {
        // Marks the slot opened and stops its timer, without writing the file.
        slotlistinfo.slotlist[slotNumber].SetTimeChecking(false);
        slotlistinfo.slotlist[slotNumber].IsOpen = true;
    }

    public void ClearSaveFile()
    {
        // Replaces all slots with three fresh empty ones and saves them immediately.
        // RandomboxCount is not changed here.
        slotlistinfo.SlotCount = 3;
        slotlistinfo.slotlist.Clear();

        SlotInfo item1 = new SlotInfo();
        SlotInfo item2 = new SlotInfo();
        SlotInfo item3 = new SlotInfo();

        slotlistinfo.slotlist.Add(item1);
        slotlistinfo.slotlist.Add(item2);
        slotlistinfo.slotlist.Add(item3);
        SaveFile();
    }

    public void SaveFile()
    {
        //슬롯정보 저장하기

        string path = Application.persistentDataPath + "/slotInfo.dat";

        // The same write path is used as the other save files: serialize into memory, then write
        // from offset 0 of a file opened with OpenOrCreate.
        FileStream file = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        MemoryStream mstream = new MemoryStream();

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new BinaryFormatter();

        bf.Serialize(mstream, slotlistinfo);

        byte[] data = mstream.ToArray();
        
        file.Seek(0, SeekOrigin.Begin);
        file.Write(data, 0, data.Length);
        file.Close();
    }

    public void LoadFile()
    {
        //슬롯정보 읽어들이기
        string path = Application.persistentDataPath + "/slotInfo.dat";

        if (File.Exists(path))
        {
            // The count is zeroed only when the file exists. An empty file therefore leaves it at
            // 0 and keeps the default slots.
            RandomboxCount = 0;
            //읽어들이기
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(path, System.IO.FileMode.Open);
            if (file.Length == 0)
            {
                file.Close();
                return;
            }

            slotlistinfo = (SlotListInfo)bf.Deserialize(file);

            // Each non-empty slot counts as one held box. For example, slots (full, empty, full)
            // give RandomboxCount 2.
            for( int i = 0; i < slotlistinfo.slotlist.Count; ++i )
            {
                SlotInfo info = slotlistinfo.slotlist[i];
                if( info.IsEmpty == false )
                {
                    RandomboxCount++;
                }
            }
            file.Close();
        }
    }

    public void ResetSlot(int slotNumber)
    {
        if (slotNumber >= slotlistinfo.slotlist.Count)
        {
            return;
        }

        // Returns the slot to its default empty state with a bronze kind and no price or time,
        // then saves.
        slotlistinfo.slotlist[slotNumber].IsEmpty = true;
        slotlistinfo.slotlist[slotNumber].boxkind = SlotBoxKind.bronze_box;
        slotlistinfo.slotlist[slotNumber].IsOpen = false;
        slotlistinfo.slotlist[slotNumber].SetTimeChecking(false);
        slotlistinfo.slotlist[slotNumber].openRemainTime = 0;
        slotlistinfo.slotlist[slotNumber].reqCrown = 0;
        SaveFile();
    }

    public void SetSlotOpen(int slotNumber, bool immediate, bool free)
    {
        if (slotNumber >= slotlistinfo.slotlist.Count)
        {
            return;
        }

        //immediate가 true가 우리가 흔히 말하는 | 이즉시 야 !! 이건.
        if (immediate == false)
        {
            // Non-immediate path: the slot is marked opened with no payment and no rewards, and it
            // is not saved here. The shared Menu_MainMenu_RandomBox.IsTimeChecking flag is cleared
            // only if this slot was the one counting down.
            if( slotlistinfo.slotlist[slotNumber].GetTimerChecking() == true )
            {
                Menu_MainMenu_RandomBox.IsTimeChecking = false;
            }
            slotlistinfo.slotlist[slotNumber].IsOpen = true;
            slotlistinfo.slotlist[slotNumber].SetTimeChecking(false);

            _menu_randombox.SlotTimerStop(slotNumber);

            return;
        }

        int user_crown = SavedData.Inst._user_stat.crown;
        int req_crown = slotlistinfo.slotlist[slotNumber].reqCrown;
        
        RandomBoxSlotManager.SlotInfo preslot = Inst.GetSlot(slotNumber);
        // Elapsed time is the current seconds-of-day minus the stamp taken by StartSlotTimer. It
        // is then subtracted from the slot's total opening time.
        int nowsecond = Inst.GetRealTimeToSecond();//현재 초를 알아온다.
        float valtime = nowsecond - preslot.boxOpenTime;//뺀 값이 지난시간이다.
        float remainTime = preslot.openRemainTime - valtime;//슬롯의 남은시간 빼준다.
        // An overdue timer is clamped to zero remaining, which makes the price 0.
        if( remainTime < 0 )
        {
            remainTime = 0;
        }

        // persent is the fraction of the price still owed. For example, openRemainTime 3600 with
        // 1800 seconds elapsed gives 0.5, and a reqCrown of 30 then needs 15 crowns.
        float persent = remainTime / preslot.openRemainTime;
        // A slot whose timer never started costs the full price (factor 1). A slot that is already
        // open costs nothing (factor 0). The open check comes last, so it takes precedence.
        if( slotlistinfo.slotlist[slotNumber].GetTimerChecking() == false )
        {
            persent = 1;
        }
        
        if( slotlistinfo.slotlist[slotNumber].IsOpen == true )
        {
            persent = 0;
        }

        // When free is true, the crown check is bypassed, and the price is also skipped further
        // down.
        if( user_crown >= req_crown*persent || free == true )//즉시 비용이 유저 크라운 이하면 열어준다 무료도 동일
        {
            if( slotlistinfo.slotlist[slotNumber].GetTimerChecking() == true )
            {
                Menu_MainMenu_RandomBox.IsTimeChecking = false;
            }

            slotlistinfo.slotlist[slotNumber].IsOpen = true;
            slotlistinfo.slotlist[slotNumber].SetTimeChecking(false);

            #region 슬롯 선정
            // The box kind selects which reward table supplies the min and max for each of the
            // eleven reward kinds.
            SlotBoxKind selectSlot = slotlistinfo.slotlist[slotNumber].boxkind;
            
            #region 랜덤 값 

            int _min_crown = 0;
            int _max_crown = 0;
            int _min_spirit = 0;
            int _max_spirit = 0;
            int _min_heart = 0;
            int _max_heart = 0;
            int _min_ele_fire = 0;
            int _max_ele_fire = 0;
            int _min_ele_wind = 0;
            int _max_ele_wind = 0;
            int _min_ele_earth = 0;
            int _max_ele_earth = 0;
            int _min_ele_water = 0;
            int _max_ele_water = 0;
            int _min_con_spirit = 0;
            int _max_con_spirit = 0;
            int _min_con_exp = 0;
            int _max_con_exp = 0;
            int _min_con_grinder = 0;
            int _max_con_grinder = 0;
            int _min_con_refinekit = 0;
            int _max_con_refinekit = 0;

            Scriptable_Key_bronze_box key_bronze;
            Scriptable_Key_silver_box key_silver;
            Scriptable_Key_gold_box key_gold;

            Scriptable_Key_bronze_box_Element ele_bronze;
            Scriptable_Key_silver_box_Element ele_silver;
            Scriptable_Key_gold_box_Element ele_gold;

            // Element keys "0" to "10" map in order to crown, spirit, heart, fire, wind, earth and
            // water elementals, then consumable spirit, exp, grinder and refine kit. A kind not
            // listed here leaves every range at 0 to 0.
            switch (selectSlot)
            {
                case SlotBoxKind.bronze_box:
                    key_bronze = MainGame.Inst.GetScriptableObject("key_bronze_box") as Scriptable_Key_bronze_box;
                    ele_bronze = null;
                    
                    ele_bronze = key_bronze.GetElement("0");
                    _min_crown = System.Convert.ToInt32(ele_bronze.min);
                    _max_crown = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("1");
                    _min_spirit = System.Convert.ToInt32(ele_bronze.min);
                    _max_spirit = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("2");
                    _min_heart = System.Convert.ToInt32(ele_bronze.min);
                    _max_heart = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("3");
                    _min_ele_fire = System.Convert.ToInt32(ele_bronze.min);
                    _max_ele_fire = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("4");
                    _min_ele_wind = System.Convert.ToInt32(ele_bronze.min);
                    _max_ele_wind = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("5");
                    _min_ele_earth = System.Convert.ToInt32(ele_bronze.min);
                    _max_ele_earth = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("6");
                    _min_ele_water = System.Convert.ToInt32(ele_bronze.min);
                    _max_ele_water = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("7");
                    _min_con_spirit = System.Convert.ToInt32(ele_bronze.min);
                    _max_con_spirit = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("8");
                    _min_con_exp = System.Convert.ToInt32(ele_bronze.min);
                    _max_con_exp = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("9");
                    _min_con_grinder = System.Convert.ToInt32(ele_bronze.min);
                    _max_con_grinder = System.Convert.ToInt32(ele_bronze.max);

                    ele_bronze = key_bronze.GetElement("10");
                    _min_con_refinekit = System.Convert.ToInt32(ele_bronze.min);
                    _max_con_refinekit = System.Convert.ToInt32(ele_bronze.max);
                    break;
                case SlotBoxKind.silver_box:
                    key_silver = MainGame.Inst.GetScriptableObject("key_silver_box") as Scriptable_Key_silver_box;
                    ele_silver = null;

                    ele_silver = key_silver.GetElement("0");
                    _min_crown = System.Convert.ToInt32(ele_silver.min);
                    _max_crown = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("1");
                    _min_spirit = System.Convert.ToInt32(ele_silver.min);
                    _max_spirit = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("2");
                    _min_heart = System.Convert.ToInt32(ele_silver.min);
                    _max_heart = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("3");
                    _min_ele_fire = System.Convert.ToInt32(ele_silver.min);
                    _max_ele_fire = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("4");
                    _min_ele_wind = System.Convert.ToInt32(ele_silver.min);
                    _max_ele_wind = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("5");
                    _min_ele_earth = System.Convert.ToInt32(ele_silver.min);
                    _max_ele_earth = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("6");
                    _min_ele_water = System.Convert.ToInt32(ele_silver.min);
                    _max_ele_water = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("7");
                    _min_con_spirit = System.Convert.ToInt32(ele_silver.min);
                    _max_con_spirit = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("8");
                    _min_con_exp = System.Convert.ToInt32(ele_silver.min);
                    _max_con_exp = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("9");
                    _min_con_grinder = System.Convert.ToInt32(ele_silver.min);
                    _max_con_grinder = System.Convert.ToInt32(ele_silver.max);

                    ele_silver = key_silver.GetElement("10");
                    _min_con_refinekit = System.Convert.ToInt32(ele_silver.min);
                    _max_con_refinekit = System.Convert.ToInt32(ele_silver.max);
                    break;
                case SlotBoxKind.gold_box:
                    key_gold = MainGame.Inst.GetScriptableObject("key_gold_box") as Scriptable_Key_gold_box;
                    ele_gold = null;

                    ele_gold = key_gold.GetElement("0");
                    _min_crown = System.Convert.ToInt32(ele_gold.min);
                    _max_crown = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("1");
                    _min_spirit = System.Convert.ToInt32(ele_gold.min);
                    _max_spirit = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("2");
                    _min_heart = System.Convert.ToInt32(ele_gold.min);
                    _max_heart = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("3");
                    _min_ele_fire = System.Convert.ToInt32(ele_gold.min);
                    _max_ele_fire = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("4");
                    _min_ele_wind = System.Convert.ToInt32(ele_gold.min);
                    _max_ele_wind = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("5");
                    _min_ele_earth = System.Convert.ToInt32(ele_gold.min);
                    _max_ele_earth = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("6");
                    _min_ele_water = System.Convert.ToInt32(ele_gold.min);
                    _max_ele_water = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("7");
                    _min_con_spirit = System.Convert.ToInt32(ele_gold.min);
                    _max_con_spirit = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("8");
                    _min_con_exp = System.Convert.ToInt32(ele_gold.min);
                    _max_con_exp = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("9");
                    _min_con_grinder = System.Convert.ToInt32(ele_gold.min);
                    _max_con_grinder = System.Convert.ToInt32(ele_gold.max);

                    ele_gold = key_gold.GetElement("10");
                    _min_con_refinekit = System.Convert.ToInt32(ele_gold.min);
                    _max_con_refinekit = System.Convert.ToInt32(ele_gold.max);
                    break;
            }

            // The integer overload of Random.Range excludes its upper bound, so +1 makes max
            // reachable. For example, min 5 and max 10 rolls from 5 through 10, and a 0 to 0 range
            // always yields 0.
            int crown = UnityEngine.Random.Range( _min_crown, _max_crown+1 );
            int spirit = UnityEngine.Random.Range(_min_spirit, _max_spirit + 1);
            int heart = UnityEngine.Random.Range(_min_heart, _max_heart + 1);
            int ele_fire = UnityEngine.Random.Range(_min_ele_fire, _max_ele_fire + 1);
            int ele_wind = UnityEngine.Random.Range(_min_ele_wind, _max_ele_wind + 1);
            int ele_earth = UnityEngine.Random.Range(_min_ele_earth, _max_ele_earth + 1);
            int ele_water = UnityEngine.Random.Range(_min_ele_water, _max_ele_water + 1);
            int con_spirit = UnityEngine.Random.Range(_min_con_spirit, _max_con_spirit + 1);
            int con_exp = UnityEngine.Random.Range(_min_con_exp, _max_con_exp + 1);
            int con_grinder = UnityEngine.Random.Range(_min_con_grinder, _max_con_grinder + 1);
            int con_refinekit = UnityEngine.Random.Range(_min_con_refinekit, _max_con_refinekit + 1);

            #endregion
            
            // Every rolled amount is added to the player's saved items, including amounts of zero.
            SavedData.Inst.AddItem(ITEM_TYPE.CROWN, crown);
            SavedData.Inst.AddItem(ITEM_TYPE.SPIRIT, spirit);
            SavedData.Inst.AddItem(ITEM_TYPE.HEART, heart);

            SavedData.Inst.AddItem(ITEM_TYPE.ELEMENTAL_FIRE, ele_fire);
            SavedData.Inst.AddItem(ITEM_TYPE.ELEMENTAL_WIND, ele_wind);
            SavedData.Inst.AddItem(ITEM_TYPE.ELEMENTAL_EARTH, ele_earth);
            SavedData.Inst.AddItem(ITEM_TYPE.ELEMENTAL_WATER, ele_water);

            SavedData.Inst.AddItem(ITEM_TYPE.CONSUME_SPIRIT, con_spirit);
            SavedData.Inst.AddItem(ITEM_TYPE.CONSUME_EXP, con_exp);
            SavedData.Inst.AddItem(ITEM_TYPE.CONSUME_GRINDER, con_grinder);
            SavedData.Inst.AddItem(ITEM_TYPE.CONSUME_REFINE_KIT, con_refinekit);

            //결과창을 위해 저장
            _Rewarditem.spirit_rand = spirit;
            _Rewarditem.heart_rand = heart;
            _Rewarditem.ele_fire_rand = ele_fire;
            _Rewarditem.ele_wind_rand = ele_wind;
            _Rewarditem.ele_earth_rand = ele_earth;
            _Rewarditem.ele_water_rand = ele_water;
            _Rewarditem.con_spirit_rand = con_spirit;
            _Rewarditem.con_exp_rand = con_exp;
            _Rewarditem.con_grinder_rand = con_grinder;
            _Rewarditem.con_refinekit_rand = con_refinekit;
            #endregion

            // The price is rounded up. For example, 30 × 0.3 = 9.0000001 in float becomes 10, and
            // 30 × 0.5 becomes 15.
            if (free == false)//무료가 아닐때만 크라운 차감해준다.
            {
                SavedData.Inst.AddItem(ITEM_TYPE.CROWN, -Mathf.CeilToInt(req_crown*persent));
            }

            // Player data is saved and a refresh event is broadcast with GAME_EVENT.CROWN before
            // the popup is shown.
            SavedData.Inst.SaveAll();
            Broadcaster<string>.SendEvent(GAME_EVENT.REFRESH_UI_ALL, GAME_EVENT.CROWN);
            _slotNumber = slotNumber;
            _boxkind = slotlistinfo.slotlist[slotNumber].boxkind;

            // On the first open the popup asset is loaded asynchronously, and OnRandomBoxCallback
            // finishes showing it. That callback also counts the gold-box mission, so the mission
            // is counted once on either path.
            if (dialog_randombox_reward == null)
            {             
                StartCoroutine(AssetBundleInstance.Inst.InstantiateGameObjectAsync("ab_inst_ui", "ui_dialogue_randombox_reward", OnRandomBoxCallback));
            }

            else
            {
                //골드의 경우 추가해준다.
                if (slotlistinfo.slotlist[slotNumber].boxkind == SlotBoxKind.gold_box)
                {
                    DailyMission.Inst.AddMissionCount(MISSION_TYPE.GOLD_BOX_OPEN, 1);
                    AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.GOLD_BOX_OPEN, 1);
                }
                dialog_randombox_reward.gameObject.SetActive(true);
                dialog_randombox_reward.GetComponent<Popup_Randombox_Reward>().SetRewardItem(_Rewarditem);
                MainGame.Inst.AddPopup(PopupKind.RandomBox_reward, dialog_randombox_reward.gameObject);
            }

            // Saves the slot's opened and timer-stopped state. The slot is not emptied here.
            SaveFile();
        }
    }

    void OnRandomBoxCallback(GameObject obj , string asset_bundle_name , string asset_name)
    {
        // Adds the popup component to the loaded object and keeps it, so that later opens take the
        // reuse branch in SetSlotOpen.
        dialog_randombox_reward = new System.WeakReference(obj.AddComponent<Popup_Randombox_Reward>()).Target as Popup_Randombox_Reward;

        //골드의 경우 추가해준다.
        if (_boxkind == SlotBoxKind.gold_box)
        {
            DailyMission.Inst.AddMissionCount(MISSION_TYPE.GOLD_BOX_OPEN, 1);
            AchievementManager.Inst.AddAchievementCount(MISSION_TYPE.GOLD_BOX_OPEN, 1);
        }

        dialog_randombox_reward.GetComponent<Popup_Randombox_Reward>().SetRewardItem(_Rewarditem);

        // The popup is attached under the same parent as the random-box menu, which must therefore
        // be assigned before this callback runs.
        obj.transform.parent = _menu_randombox.transform.parent;
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        obj.transform.localPosition = new Vector3(1, 1, 1);

        MainGame.Inst.AddPopup(PopupKind.RandomBox_reward, dialog_randombox_reward.gameObject);

        Debug.Log("OnRandomBoxCallback");
    }

    /// <summary>
    /// Gives seconds since local midnight, from 0 to 86399. For example, 13:05:20 gives 20 + 5×60 +
    /// 13×3600 = 47120.
    /// </summary>
    public int GetRealTimeToSecond()
    {
        //현재 시간을 초단위로 바꿔준다.
        System.DateTime now = System.DateTime.Now;
        int hour = now.Hour;
        int minute = now.Minute;
        int second = now.Second;
        
        return (second + (minute*60) + (hour*3600));
    }

    public void StartSlotTimer(int slotNumber)
    {
        if (slotNumber >= slotlistinfo.slotlist.Count)
        {
            return;
        }


        // Turning on the timer flag and stamping boxOpenTime together defines the start point from
        // which SetSlotOpen measures the remaining price.
        slotlistinfo.slotlist[slotNumber].SetTimeChecking(true);              
        slotlistinfo.slotlist[slotNumber].boxOpenTime = GetRealTimeToSecond();

        System.DateTime time = System.DateTime.Now;
        slotlistinfo.slotlist[slotNumber].openDay = time.Day;
        slotlistinfo.slotlist[slotNumber].openHour = time.Hour;
        slotlistinfo.slotlist[slotNumber].openMinute = time.Minute;
        slotlistinfo.slotlist[slotNumber].openSecond = time.Second;

        SaveFile();
    }

    /// <summary>
    /// Fills the lowest-index empty slot. When every slot is full, a toast is shown and
    /// RandomboxCount stays unchanged.
    /// </summary>
    public void InsertSlotInfo( SlotBoxKind box )
    {
        bool emptySlot = false;

        for( int i = 0; i < slotlistinfo.slotlist.Count; ++i )
        {
            SlotInfo info = slotlistinfo.slotlist[i];
            if( info.IsEmpty == true )
            {
                _InsertSlotInfo(i , box);
                emptySlot = true;
                break;
            }
        }

        if (emptySlot == false)
        {
            ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_randombox_del), true);
            return;
        }

        RandomboxCount++;
    }

    /// <summary>
    /// Places a gold box that is already open in the first empty slot. Since IsOpen is true, a
    /// later immediate SetSlotOpen prices it at factor 0, so it opens at no cost. This method does
    /// not call SaveFile, so the change is written by the next save.
    /// </summary>
    public bool InsertEventBox()
    {
        bool emptySlot = false;

        int emptyslotnumber = -1;

        for (int i = 0; i < slotlistinfo.slotlist.Count; ++i)
        {
            SlotInfo info = slotlistinfo.slotlist[i];
            if (info.IsEmpty == true)
            {
                emptyslotnumber = i;
                emptySlot = true;
                break;
            }
        }

        if (emptySlot == false)
        {
            ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_randombox_del), true);
            return false ;
        }

        // reqCrown and openRemainTime are left as they were, which is 0 after ResetSlot.
        slotlistinfo.slotlist[emptyslotnumber].IsEmpty = false;
        slotlistinfo.slotlist[emptyslotnumber].boxkind = SlotBoxKind.gold_box;
        slotlistinfo.slotlist[emptyslotnumber].IsOpen = true;
        slotlistinfo.slotlist[emptyslotnumber].SetTimeChecking(false);

        RandomboxCount++;

        return true ;
    }

    /// <summary>
    /// Fills one slot with a closed box of the given kind, takes its timing and price from the
    /// random_box table, and saves.
    /// </summary>
    private void _InsertSlotInfo(int slotNumber, SlotBoxKind box)
    {
        if (slotNumber >= slotlistinfo.slotlist.Count)
        {
            return;
        }

        slotlistinfo.slotlist[slotNumber].IsEmpty = false;
        slotlistinfo.slotlist[slotNumber].boxkind = box;
        slotlistinfo.slotlist[slotNumber].IsOpen = false;
        slotlistinfo.slotlist[slotNumber].SetTimeChecking(false);

        Scriptable_Random_box random_box = MainGame.Inst.GetScriptableObject("random_box") as Scriptable_Random_box;
        Scriptable_Random_box_Element random_itembox = null;
        // Bronze, silver and gold read rows "0", "1" and "2" of the random_box table.
        switch (box)
        {
            case SlotBoxKind.bronze_box:
                random_itembox = random_box.GetElement("0");
                break;
            case SlotBoxKind.silver_box:
                random_itembox = random_box.GetElement("1");
                break;
            case SlotBoxKind.gold_box:
                random_itembox = random_box.GetElement("2");
                break;
        }

        // remain_time and spend_crown are converted to integers and become the slot's full opening
        // time and full crown price.
        slotlistinfo.slotlist[slotNumber].openRemainTime = System.Convert.ToInt32(random_itembox.remain_time);
        slotlistinfo.slotlist[slotNumber].reqCrown = System.Convert.ToInt32(random_itembox.spend_crown);

        SaveFile();
    }
}
