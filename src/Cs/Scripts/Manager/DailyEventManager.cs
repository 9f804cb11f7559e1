/*
 * Keeps a single day integer that can be written to and read back from EventInfo.dat under the
 * app's persistent data path. It also reports whether the device's local weekday matches a given
 * one.
 */
using UnityEngine;
using System;
using System.IO;

public class DailyEventManager : MonoBehaviour
{
    public int day;

    public static DailyEventManager Inst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    public bool IsEventDay(DayOfWeek dayofweek)
    {
        // DateTime.Now is local time, so the answer follows the device clock and time zone.
        DateTime c = System.DateTime.Now;

        if (c.DayOfWeek == dayofweek)
            return true;

        return false;
    }

    public void SaveFile()
    {
        string path              = Application.persistentDataPath + "/EventInfo.dat";
        FileStream timerDataFileStream = new FileStream(path, FileMode.OpenOrCreate);

        MemoryStream memStream      = new MemoryStream();
        BinaryWriter binWriter      = new BinaryWriter(memStream);

        binWriter.Write(day);
        binWriter.Flush();

        byte[] data = memStream.ToArray();
        // Writes the four-byte int at the start of the file; LoadFile reads only that first int.
        timerDataFileStream.Seek(0, SeekOrigin.Begin);
        timerDataFileStream.Write(data, 0, data.Length);
        timerDataFileStream.Close();       
    }

    public void LoadFile()
    {
        string path = Application.persistentDataPath + "/EventInfo.dat";
        if (File.Exists(path))
        {
            FileStream fl = File.Open(path, FileMode.Open);
            // An empty file leaves day unchanged.
            if (fl.Length == 0)
            {
                fl.Close();
                return;
            }

            BinaryReader br = new BinaryReader(fl);

            try
            {
                // A file shorter than four bytes throws EndOfStreamException, which is swallowed,
                // so day keeps its previous value.
                day = br.ReadInt32();
            }
            catch (EndOfStreamException)
            {
            }

            fl.Close();
        }
    }
}
