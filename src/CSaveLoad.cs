using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Writes the shared CGameData to a file under Application.persistentDataPath and reads it back
/// into m_SavedGame, from which CGameData.PropagateLoadData takes the values.
/// </summary>
public static class CSaveLoad
{
    // The first CGameData built becomes CGameData.instance.
    public static CGameData m_SavedGame = new CGameData();

    private static string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "savedGames.gd"); }
    }

    public static void Save()
    {
        m_SavedGame = CGameData.instance;
        BinaryFormatter formatter = new BinaryFormatter();

        using (FileStream file = File.Create(SavePath))
        {
            formatter.Serialize(file, m_SavedGame);
        }
    }

    /// <summary>
    /// False when there is no save file or it can't be read.
    /// </summary>
    public static bool Load()
    {
        if (!File.Exists(SavePath))
        {
            return false;
        }

        try
        {
            BinaryFormatter formatter = new BinaryFormatter();

            using (FileStream file = File.Open(SavePath, FileMode.Open))
            {
                m_SavedGame = (CGameData)formatter.Deserialize(file);
            }
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("Save data can't be read: " + e.Message);
            return false;
        }
    }

    public static void Delete()
    {
        if (File.Exists(SavePath))
        {
            File.Delete(SavePath);
        }
    }
}
