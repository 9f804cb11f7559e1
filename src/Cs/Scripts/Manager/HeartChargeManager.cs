/*
 * Tracks a regenerating heart count kept in SavedData.Inst._user_stat.heart, which gains one heart
 * every five minutes up to a cap of twenty. The time of the last change and the countdown left at
 * that moment are saved to HeartInfo.dat. CurrentTimeHeartCountCalc loads that file, credits
 * hearts for the real time that has passed, and restarts the countdown. Update then ticks the
 * countdown once per second onto the labels set through SetHeartLabel and SetChargeLabel.
 * ConsumHeart, FirstChagre and each regenerated heart stamp the current time into heartinfo and
 * save it. CurrentTimeHeartCountCalc writes to both labels without checking them, so they must be
 * set first.
 */
using UnityEngine;
using System;
using System.IO;

public class HeartChargeManager : MonoBehaviour
{
    /// <summary>
    /// A snapshot of the wall clock (day of month, hour, minute, second) when the count last
    /// changed, plus the minutes and seconds left on the countdown at that moment. SaveFile and
    /// LoadFile keep the fields in this order.
    /// </summary>
    [Serializable]
    public class HeartInfo
    {
        public int day = 0;
        public int h = 0;
        public int m = 0;
        public int s = 0;

        public int remain_m = 0;
        public int remain_s = 0;
    }

    /// <summary>
    /// Minutes needed to earn one heart. The countdown stops once the count reaches
    /// HEART_MAX_COUNT.
    /// </summary>
    private const int HEART_CHARGE_MIN = 5;
    private const int HEART_MAX_COUNT = 20;

    private UILabel _label_heart = null;
    private UILabel _label_heart_time = null;

    /// <summary>
    /// The live countdown that Update decrements. start_s is the Time.time of the last one-second
    /// tick.
    /// </summary>
    private int left_hour    = 0;
    private int left_minute  = 0;
    private int left_second  = 0;
    private float start_s     = 0;

    public HeartInfo heartinfo = new HeartInfo();

    public static HeartChargeManager Inst  { get; private set; }

    /// <summary>
    /// Controls whether Update runs at all. SetTimer sets it to true, and Update sets it to false
    /// once the count goes over the cap.
    /// </summary>
    public bool IsUpdate { get; set; }
    
    public void SetHeartLabel(UILabel label_heart)
    {
        _label_heart = label_heart;
    }

    public void SetChargeLabel(UILabel label_heart_time)
    {
        _label_heart_time = label_heart_time;
    }

    void Awake()
    {
        Inst        = this;
    }

    void Start()
    {
    }


    /// <summary>
    /// SetTimer runs first so that remain_m and remain_s record a fresh 5:00 countdown along with
    /// the full count.
    /// </summary>
    public void FirstChagre()
    {
        SetTimer(5 * 60);
        SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;

        DateTime c  = System.DateTime.Now;
        heartinfo.day   = c.Day;
        heartinfo.h     = c.Hour;
        heartinfo.m     = c.Minute;
        heartinfo.s     = c.Second;
        heartinfo.remain_m = left_minute;
        heartinfo.remain_s = left_second;

        SaveFile();
    }

    /// <summary>
    /// Rebuilds the count after time away by comparing the current clock with the saved snapshot,
    /// then shows the result and saves a new snapshot.
    /// </summary>
    public void CurrentTimeHeartCountCalc()
    {
        LoadFile();

        DateTime c       = System.DateTime.Now;

        // When the count is already full, the timer label shows "--:--" and nothing is recomputed
        // or saved.
        if (SavedData.Inst._user_stat.heart >= HEART_MAX_COUNT)
        {
            _label_heart_time.text = "--:--";
            _label_heart.text = SavedData.Inst._user_stat.heart.ToString();
            return;
        }

        bool next_day = false;

        // Each difference borrows 60 when it goes negative. For example, saved 10:58 and now 11:03
        // gives diff_m = 3 + 60 - 58 = 5.
        int diff_s = c.Second - heartinfo.s;
        if (diff_s < 0)
            diff_s = (c.Second + 60) - heartinfo.s;

        int diff_m = c.Minute - heartinfo.m;
        if (diff_m < 0)
            diff_m = (c.Minute + 60) - heartinfo.m;

        // re_m is the number of whole five-minute blocks, one heart each, and re_s holds the
        // minutes left over. For example, diff_m 13 gives 2 hearts with 3 minutes left over.
        int re_m                    = diff_m / HEART_CHARGE_MIN;
        int re_s                    = diff_m % HEART_CHARGE_MIN;

        SavedData.Inst._user_stat.heart  += re_m;

        // Hours elapsed, less one when the minute difference wrapped. A negative value means the
        // clock passed midnight. For example, saved 23:50 and now 00:10 gives 0 - 23 - 1 = -24,
        // which becomes 0 with next_day set.
        int diff_h = c.Hour - heartinfo.h - (c.Minute < heartinfo.m ? 1 : 0);
        if (diff_h < 0)
        {
            diff_h += 24;
            next_day = true;
        }

        // Under two hours, each hour adds 12 hearts (twelve five-minute blocks), capped at 20. At
        // two hours or more the count fills straight to the cap.
        if (diff_h < 2)
        {
            int next_heart = SavedData.Inst._user_stat.heart + (12 * diff_h);

            if (next_heart > HEART_MAX_COUNT)
                SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;
            else
                SavedData.Inst._user_stat.heart = next_heart;
        }
        else if (SavedData.Inst._user_stat.heart < HEART_MAX_COUNT)
        {
            SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;
        }

        // Passing midnight, shown either by the hour wrap or by a different day of the month, also
        // fills the count to the cap.
        if (next_day == true &&
            SavedData.Inst._user_stat.heart < HEART_MAX_COUNT)
        {
            SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;
        }

        if (heartinfo.day != c.Day &&
            SavedData.Inst._user_stat.heart < HEART_MAX_COUNT)
        {
            SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;
        }

        if (SavedData.Inst._user_stat.heart >= HEART_MAX_COUNT)
        {
            _label_heart_time.text = "--:--";
        }
        else
        {
            // The leftover minutes come off the saved countdown. If it drops below zero, another
            // heart was earned and the countdown wraps by five minutes. For example, remain_m 2
            // with re_s 3 gives -1, which becomes 4 and adds one heart.
            int time_m = heartinfo.remain_m - re_s;
            if (time_m < 0)
            {
                time_m += HEART_CHARGE_MIN;
                SavedData.Inst._user_stat.heart++;
            }

            int time_s = heartinfo.remain_s - diff_s;
            if (time_s < 0)
                time_s = (heartinfo.remain_s + 60) - diff_s;

            // Keeps the displayed countdown from going above 5:00.
            if (time_m >= HEART_CHARGE_MIN)
                time_s = 0;

            string sm = time_m.ToString();
            if (time_m < 10)
                sm = "0" + sm;

            string ss = time_s.ToString();
            if (time_s < 10)
                ss = "0" + ss;

            _label_heart_time.text = sm + ":" + ss;

            // Restarts the live countdown from the time just shown. This sets left_minute and
            // left_second before the snapshot below copies them. On the full path they keep their
            // earlier values.
            SetTimer((time_m * 60) + time_s);
        }

        heartinfo.day = c.Day;
        heartinfo.h = c.Hour;
        heartinfo.m = c.Minute;
        heartinfo.s = c.Second;
        heartinfo.remain_m = left_minute;
        heartinfo.remain_s = left_second;

        SaveFile();
        
        _label_heart.text = SavedData.Inst._user_stat.heart.ToString();
    }

    /// <summary>
    /// Adds to the count with no cap, no save and no label refresh.
    /// </summary>
    public void AddHeart(int count)
    {
        int heart = SavedData.Inst._user_stat.heart + count;
        SavedData.Inst._user_stat.heart = heart;
        
    }

    /// <summary>
    /// Rejects a count of zero or less. If there are not enough hearts, it shows a localized toast
    /// and returns false, leaving the count unchanged.
    /// </summary>
    public bool ConsumHeart(int count)
    {
        if (count <= 0) return false;

        int heart = SavedData.Inst._user_stat.heart - count;

        if (heart < 0)
        {
            ToastMessage.Inst.Open(string.Empty, HelperClass.GetText(ENUM_TEXT.id_text_msg_heat_lack), true);
            return false;
        }

        SavedData.Inst._user_stat.heart -= count;
        
        // A count of 19 or more after spending means the count was at or near the cap, where the
        // countdown may be idle, so a fresh 5:00 countdown starts. Otherwise the running countdown
        // continues.
        if (SavedData.Inst._user_stat.heart >= HEART_MAX_COUNT-1)
        {
            SetTimer(5 * 60);
        }

        DateTime c          = System.DateTime.Now;
        heartinfo.day       = c.Day;
        heartinfo.h         = c.Hour;
        heartinfo.m         = c.Minute;
        heartinfo.s         = c.Second;
        heartinfo.remain_m  = left_minute;
        heartinfo.remain_s  = left_second;

        SaveFile();

        // Each successful spend counts as one use toward the HEART_USE daily mission, whatever
        // number of hearts was spent.
        DailyMission.Inst.AddMissionCount(MISSION_TYPE.HEART_USE, 1);
        return true;
    }

    void Update()
    {
        if (IsUpdate == false) return;

        // In the lobby, ticking waits until both labels have been set.
        if (MainGame.Inst.Game_Section == GAME_SECTION.LOBBY)
        {
            if (_label_heart == null) return;

            if (_label_heart_time == null) return;
        }

        if (SavedData.Inst._user_stat.heart >= HEART_MAX_COUNT)
        {
            _label_heart.text = SavedData.Inst._user_stat.heart.ToString();
            _label_heart_time.text = "--:--";
            return;
        }

        // A tick happens at most once per frame, and only after more than a second has passed.
        // Resetting start_s to Time.time means each tick counts as exactly one second.
        if (start_s + 1.0f < Time.time)
        {
            left_second--;

            // The borrow runs from seconds to minutes to hours. When the hours go below zero, the
            // countdown has passed 0:00. A new 5:00 countdown then starts, one heart is added, and
            // the snapshot is saved.
            if (left_second < 0)
            {
                left_second = 59;

                left_minute--;
                if (left_minute < 0)
                {
                    left_minute = 59;
                    left_hour--;
                    if (left_hour < 0)
                    {
                        left_hour = 0;

                        SetTimer(5 * 60);
                        SavedData.Inst._user_stat.heart++;

						DateTime c      = System.DateTime.Now;
                        heartinfo.day   = c.Day;
                        heartinfo.h     = c.Hour;
                        heartinfo.m     = c.Minute;
                        heartinfo.s     = c.Second;
                        heartinfo.remain_m = left_minute;
                        heartinfo.remain_s = left_second;

                        SaveFile();

                        // This branch only triggers above the cap. A count that lands exactly on
                        // 20 is caught by the full-count check at the top of the next Update.
                        if (SavedData.Inst._user_stat.heart > HEART_MAX_COUNT)
                        {
                            SavedData.Inst._user_stat.heart = HEART_MAX_COUNT;
                            IsUpdate = false;
                            _label_heart_time.text = "--:--";
                            return;
                        }
                        else
                            _label_heart.text = SavedData.Inst._user_stat.heart.ToString();
                    }
                }
            }

            start_s = Time.time;

            string mm = left_minute.ToString();
            if (left_minute < 10)
                mm = "0" + mm;

            string ss = left_second.ToString();
            if (left_second < 10)
                ss = "0" + ss;

            _label_heart_time.text = mm + ":" + ss;
        }
    }

    /// <summary>
    /// Splits a number of seconds into hours, minutes and seconds. For example, 300 gives 0:05:00
    /// and 3725 gives 1:02:05. It also restarts the tick clock and turns ticking on.
    /// </summary>
    public void SetTimer(int second)
    {
        left_hour   = 0;

        if (second < 60)
        {
            left_minute = 0;
            left_second = second;
        }
        else
        {
            left_minute = second / 60;
            left_second = second % 60;
        }


        if (left_minute < 60)
        {
            left_hour = 0;
        }
        else
        {
            left_hour = left_minute / 60;
            left_minute = left_minute % 60;
        }

        start_s = Time.time;
        IsUpdate = true;
    }

    /// <summary>
    /// Writes the six HeartInfo fields as 32-bit integers, 24 bytes in all, at the start of the
    /// file. OpenOrCreate does not truncate the file, but the fixed size means each save overwrites
    /// the same bytes.
    /// </summary>
    public void SaveFile()
    {
        string path              = Application.persistentDataPath + "/HeartInfo.dat";
        FileStream timerDataFileStream = new FileStream(path, FileMode.OpenOrCreate);

        MemoryStream memStream      = new MemoryStream();
        BinaryWriter binWriter      = new BinaryWriter(memStream);

        binWriter.Write(heartinfo.day);
        binWriter.Write(heartinfo.h);
        binWriter.Write(heartinfo.m);
        binWriter.Write(heartinfo.s);
        binWriter.Write(heartinfo.remain_m);
        binWriter.Write(heartinfo.remain_s);
        binWriter.Flush();

        byte[] data = memStream.ToArray();
        timerDataFileStream.Seek(0, SeekOrigin.Begin);
        timerDataFileStream.Write(data, 0, data.Length);
        timerDataFileStream.Close();
    }

    /// <summary>
    /// A missing or empty file leaves heartinfo as it is. heartinfo is replaced only after all six
    /// reads succeed, so a short file that throws EndOfStreamException also leaves it unchanged.
    /// </summary>
    public void LoadFile()
    {
        string path = Application.persistentDataPath + "/HeartInfo.dat";
        if (File.Exists(path))
        {
            FileStream fl = File.Open(path, FileMode.Open);
            if (fl.Length == 0)
            {
                fl.Close();
                return;
            }

            BinaryReader br = new BinaryReader(fl);

            try
            {
                HeartInfo info  = new HeartInfo();
                info.day        = br.ReadInt32();
                info.h          = br.ReadInt32();
                info.m          = br.ReadInt32();
                info.s          = br.ReadInt32();
                info.remain_m   = br.ReadInt32();
                info.remain_s   = br.ReadInt32();
                heartinfo       = info;
            }
            catch (EndOfStreamException)
            {
            }

            int test = SavedData.Inst._user_stat.heart;
            Debug.Log("==== Heart_count [" + test + "] ====");

            fl.Close();
        }
    }
}
