/*
 * Keeps one SaveDate in memory and mirrors it to a JSON file under the persistent data path. Awake
 * either loads that file or builds a fresh save from the Begin_SaveDate asset and writes it. Start
 * then pushes the values into UIManager, Player, TheScene and GameManager, so those singletons
 * must already exist. Later saves copy live state back into sd, either all of it or the parts
 * chosen by a bitmask, and rewrite the whole file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System.IO;
using System;
using Unity.Mathematics;

public class SaveAndLoad : MonoBehaviour
{
    public Begin_SaveDate beginsd;

    private SaveDate sd = new SaveDate();

    private void Awake()
    {
        if (File.Exists(Path()))
        {
            StreamReader reader = new StreamReader(Path());
            string jsonDate = reader.ReadToEnd();
            reader.Close();
            sd = JsonConvert.DeserializeObject<SaveDate>(jsonDate);

            // A save whose version differs from the asset's, or is zero, goes through Repair
            // before Start reads it.
            if (sd.versions != beginsd.versions || sd.versions == 0)
            {
                Repair();
            }
        }
        else
        {
            // No file yet: build the backpack dictionary from the paired key/value lists and seed
            // every other field from the asset.
            Dictionary<int, int> di = new Dictionary<int, int>();
            for (int i = 0; i < beginsd.values.Count; i++)
            {
                di.Add(beginsd.keys[i], beginsd.values[i]);
            }
            sd.backpack = di;
            sd.playerV = beginsd.playerV;
            sd.haveDots = beginsd.haveDots;
            sd.sceneIndex = beginsd.sceneIndex;
            // These arrays are assigned by reference. The asset, sd and, after Start, the live
            // objects therefore share the same array instances.
            sd.activeDiary = beginsd.activeDiary;
            sd.oneTime = beginsd.oneTime;
            sd.inlaySpars = beginsd.inlaySpars;
            sd.versions = beginsd.versions;

            // The asset has no levels field, so a new save starts at level 0.
            sd.levels = 0;
            // Writing at once means the next launch takes the load path.
            SaveByJson();
        }

    }

    /// <summary>
    /// Runs after every Awake, so sd is filled. The dictionary and arrays are handed over by
    /// reference, so in-game changes to them also appear in sd.
    /// </summary>
    private void Start()
    {
        UIManager.instance.upLevel.haveDots = sd.haveDots;
        UIManager.instance.backpack.myBackpack = sd.backpack;
        Player.instance.SetPlayerValue(sd.playerV);
        TheScene.instance.ChangeSceneInt(sd.sceneIndex);
        UIManager.instance.diary.activeDiary = sd.activeDiary;
        GameManager.instance.oneTime = sd.oneTime;
        // Saves read inlaySpars back from GameManager, not from inlay.
        UIManager.instance.inlay.AStart(sd.inlaySpars);
        UIManager.instance.upLevel.levels = sd.levels;
        Debug.Log("----------Load-------");
    }
    /// <summary>
    /// Copies every live value into sd, writes the file and queues a notice in the TextArea. It can
    /// also be run from the inspector context menu.
    /// </summary>
    [ContextMenu("SaveByJson_All")]
    public void SaveByJson_All()
    {
        sd.backpack = UIManager.instance.backpack.myBackpack;
        sd.playerV = Player.instance.GetPlayerValue();
        sd.haveDots = UIManager.instance.upLevel.haveDots;
        sd.sceneIndex = TheScene.instance.GetSceneIndex();
        sd.activeDiary = UIManager.instance.diary.activeDiary;
        sd.oneTime = GameManager.instance.oneTime;
        sd.inlaySpars = GameManager.instance.inlaySpars;
        sd.levels = UIManager.instance.upLevel.levels;
        SaveByJson();
        UIManager.instance.textArea.Show("存档");
    }

    public void SaveByJson_Diary()
    {
        sd.activeDiary = UIManager.instance.diary.activeDiary;
        SaveByJson();
    }

    /// <summary>
    /// Partial save driven by the bits of a short: bit 0 backpack, 1 player values, 2 dots, 4
    /// scene, 5 diary, 6 oneTime, 7 inlay. Any bit that is not set keeps what sd already holds.
    /// Example: 65 saves the backpack and oneTime.
    /// </summary>
    public void SaveByJson_Int(short bools)
    {
        // On little-endian machines GetBytes puts the low byte first, so BitArray index n is bit n
        // of the value.
        BitArray bitArray = new BitArray(BitConverter.GetBytes(bools));

        sd.backpack = bitArray[0] ? UIManager.instance.backpack.myBackpack : sd.backpack;

        sd.playerV = bitArray[1] ? Player.instance.GetPlayerValue() : sd.playerV;

        sd.haveDots = bitArray[2] ? UIManager.instance.upLevel.haveDots : sd.haveDots;

        sd.sceneIndex = bitArray[4] ? TheScene.instance.GetSceneIndex() : sd.sceneIndex;

        sd.activeDiary = bitArray[5] ? UIManager.instance.diary.activeDiary : sd.activeDiary;

        sd.oneTime = bitArray[6] ? GameManager.instance.oneTime : sd.oneTime;

        sd.inlaySpars = bitArray[7] ? GameManager.instance.inlaySpars : sd.inlaySpars;
        SaveByJson();
    }

    /// <summary>
    /// Serializes the whole SaveDate with Json.NET; StreamWriter opened on a path overwrites the
    /// file rather than appending.
    /// </summary>
    private void SaveByJson()
    {
        string jsonDate = JsonConvert.SerializeObject(sd);
        StreamWriter writer = new StreamWriter(Path());
        writer.Write(jsonDate);
        writer.Close();
        Debug.Log("-------Save---------");
    }

    /// <summary>
    /// Brings an outdated save up to the asset's version. The new oneTime array takes the asset's
    /// length and default flags, and the saved flags then overwrite its leading entries. Example:
    /// the asset has 5 flags and the save has 3, so entries 0–2 come from the save and 3–4 from the
    /// asset. Only oneTime and versions change here.
    /// </summary>
    private void Repair()
    {
        Debug.Log("保存数据不一个版本");
        bool[] newBools = new bool[beginsd.oneTime.Length];
        beginsd.oneTime.CopyTo(newBools, 0);
        for (int i = 0; i < sd.oneTime.Length; i++)
        {
            newBools[i] = sd.oneTime[i];
        }
        sd.oneTime = newBools;
        sd.versions = beginsd.versions;

        SaveByJson();
    }

    private string Path()
    {
        // Fixed save location under Unity's persistent data folder.
        return Application.persistentDataPath + "/JSONDate.text";
    }

    /// <summary>
    /// Returns the scene index as last saved or set in sd, not the scene that is currently loaded.
    /// </summary>
    public int LastRestScene()
    {
        return sd.sceneIndex;
    }

    public int[] InlaySpars()
    {
        return sd.inlaySpars;
    }

    /// <summary>
    /// Changes sd only; nothing reaches disk until a save call, as TeachNewPlayer does with mask 0.
    /// </summary>
    public void ChangeSceneIndex(int _sceneIndex)
    {
        sd.sceneIndex = _sceneIndex;
    }

    public bool GetOneTime(int index)
    {
        return sd.oneTime[index];
    }

    /// <summary>
    /// Shape of the JSON file. Json.NET writes every public field, and the int-keyed backpack
    /// dictionary becomes a JSON object.
    /// </summary>
    public class SaveDate
    {
        public Dictionary<int, int> backpack;
        public OneCharacter playerV;
        public int haveDots;
        public int sceneIndex;
        public int[] activeDiary;

        public bool[] oneTime;

        public int[] inlaySpars;

        public float versions;

        public int levels;
    }
}
