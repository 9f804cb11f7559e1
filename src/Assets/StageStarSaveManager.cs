/*
 * Records the best star rating earned on each stage and stores it with BinaryFormatter in
 * stagesaveInfo.dat. Each stage is keyed by mapidx × 100000 + stageidx; for example, map 2, stage
 * 15 gives key 200015. Keys stay distinct only while stage indices stay between 0 and 99999. Start
 * loads the saved dictionary, and every change is written back immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using DevelopeCommon;

public class StageStarSaveManager : MonoBehaviour
{
    public static StageStarSaveManager Inst
    {
        get;
        private set;
    }

    [System.Serializable]
    public class StageStarInfo
    {
        /// <summary>
        /// Each entry stores the map and stage indices, the best star count, and a played flag that
        /// is set on every save.
        /// </summary>
        public int mapidx = 0;
        public int stageIdx = 0;
        public int star = 0;
        public bool play = false;
    }
    
    public Dictionary<int, StageStarInfo> starsavelist = new Dictionary<int, StageStarInfo>();

    void Awake()
    {
        Inst = this;
    }

    // Use this for initialization
    void Start()
    {
        LoadFile();
    }

    public void SetStageSaveStar(int mapidx , int stageidx , int star)
    {
        Debug.Log("==== save [" + mapidx + "]  stage [" + stageidx + "] star : " + star + " ====");
       
        // If the stage already has a record, the lower of the two star counts is discarded. For
        // example, a stored 3 followed by a new 1 keeps 3, while a new 3 replacing a stored 2 is
        // kept.
        int key = mapidx * 100000 + stageidx;

        if (starsavelist.ContainsKey(key) == true)
        {
            if( GetStageStar(mapidx , stageidx).star > star )
            {
                star = GetStageStar(mapidx, stageidx).star;
            }
            starsavelist[key].mapidx = mapidx;
            starsavelist[key].stageIdx = stageidx;
            starsavelist[key].star = star;
            starsavelist[key].play = true;
        }

        else
        {
            StageStarInfo info = new StageStarInfo();
            info.mapidx = mapidx;
            info.stageIdx = stageidx;
            info.star = star;
            info.play = true;

            // A stage seen for the first time is added with exactly the stars given, which may be
            // 0.
            starsavelist.Add(key, info);
        }

        SaveFile();
    }
    
    /// <summary>
    /// Returns true whenever any record exists for the stage, regardless of its star count.
    /// </summary>
    public bool GetStagePlay(int mapidx , int stageidx)
    {
        int key = mapidx * 100000 + stageidx;

        if( starsavelist.ContainsKey(key) == false )
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Returns null for a stage with no record, so callers must check before reading star.
    /// </summary>
    public StageStarInfo GetStageStar(int mapidx , int stageidx)
    {
        int key = mapidx * 100000 + stageidx;

        if (starsavelist.ContainsKey(key) == false)
        {
            return null;
        }

        return starsavelist[key];
    }

    

    public void ClearSaveFile()
    {
        // Empties every record and overwrites the file.
        starsavelist.Clear();
        SaveFile();
    }

    public void SaveFile()
    {
        Debug.Log("starsavelist.Count : " + starsavelist.Count);

        string path = Application.persistentDataPath + "/stagesaveInfo.dat";

        // The dictionary is serialized into memory and then written from offset 0 of a file opened
        // with OpenOrCreate.
        FileStream file = new FileStream(path, System.IO.FileMode.OpenOrCreate);
        MemoryStream mstream = new MemoryStream();

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new BinaryFormatter();

        bf.Serialize(mstream, starsavelist);

        byte[] data = mstream.ToArray();

        file.Seek(0, SeekOrigin.Begin);
        file.Write(data, 0, data.Length);
        file.Close();
    }

    public void LoadFile()
    {
        string path = Application.persistentDataPath + "/stagesaveInfo.dat";

        if (File.Exists(path))
        {
            //읽어들이기
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(path, System.IO.FileMode.Open);
            // An empty file is skipped and leaves the current dictionary in place. Otherwise the
            // loaded dictionary replaces it entirely.
            if( file.Length == 0 )
            {
                file.Close();
                return;
            }

            starsavelist = (Dictionary<int,StageStarInfo>)bf.Deserialize(file);

            file.Close();
        }
    }
}
