/*
 * Keeps a daily PvP play allowance and stores it with BinaryFormatter in PvPCount.dat under
 * Application.persistentDataPath. Awake publishes the instance through Inst. Start loads the file
 * and refills the allowance to 10 when the stored day differs from today. Only the day of the
 * month is compared, so a save from the 5th of one month still matches the 5th of the next.
 * ConsumCount spends one play and writes the file after each successful spend.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DevelopeCommon;

public class PvPCountManager : MonoBehaviour
{
    public static PvPCountManager Inst
    {
        get;
        private set;
    }

    [System.Serializable]
    public class PvPCountInfo
    {
        public int PvP_count = 0;
        public int day = 0;
    }
    
    public PvPCountInfo pvp_count_info = new PvPCountInfo();

    void Awake()
    {
        Inst = this;
    }

    // Use this for initialization
    void Start()
    {
        LoadFile();

        // A missing or empty file leaves day at 0, which never equals a real day, so the first run
        // always refills and saves.
        if (pvp_count_info.day != System.DateTime.Now.Day)
        {
            this.pvp_count_info.PvP_count = 10;
            this.pvp_count_info.day = System.DateTime.Now.Day;
            SaveFile();
        }
    }

    public void Reset()
    {
        this.pvp_count_info.PvP_count = 10;
        SaveFile();
    }

    public int GetCount()
    {
        return pvp_count_info.PvP_count;
    }

    public bool ConsumCount()
    {
        // Decrements first and then checks. From 0 the count drops to -1, is clamped back to 0,
        // and false is returned without saving. From 3 it becomes 2, is saved, and true is
        // returned.
        pvp_count_info.PvP_count--;
        if (pvp_count_info.PvP_count < 0)
        {
            pvp_count_info.PvP_count = 0;
            return false;
        }

        SaveFile();
        return true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SaveFile()
    {
        string path = Application.persistentDataPath + "/PvPCount.dat";
         
        // The object is serialized into memory first, and the bytes are then written from offset 0
        // of a file opened with OpenOrCreate.
        FileStream file = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        MemoryStream mstream = new MemoryStream();

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new BinaryFormatter();

        bf.Serialize(mstream, pvp_count_info);

        byte[] data = mstream.ToArray();

        file.Seek(0, SeekOrigin.Begin);
        file.Write(data, 0, data.Length);
        file.Close();
    }


    public void LoadFile()
    {
        string path = Application.persistentDataPath + "/PvPCount.dat";

        if (File.Exists(path))
        {
            //읽어들이기
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(path, System.IO.FileMode.Open);
            // An existing but empty file is skipped, so the current in-memory values stay in use.
            if (file.Length == 0)
            {
                file.Close();
                return;
            }

            pvp_count_info = (PvPCountInfo)bf.Deserialize(file);
            Debug.Log("==== pvp_count [" + pvp_count_info.PvP_count + "] ====");
            
            file.Close();
        }
    }
}
