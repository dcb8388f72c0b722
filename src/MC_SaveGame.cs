/*
 * Reads and writes one MC_LevelData per scene as JSON in the persistent data folder, in a file
 * named after the active scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MC_SaveGame
{
    public static string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, SceneManager.GetActiveScene().name + ".save");
    }

    public static void NewSave(MC_LevelData data)
    {
        // Passing null deletes the save file, so the next Load returns null.
        if (data == null)
            File.Delete(SavePath());
        else
            File.WriteAllText(SavePath(), JsonUtility.ToJson(data));
    }

    public static MC_LevelData Load()
    {
        if (!File.Exists(SavePath()))
            return null;
        return JsonUtility.FromJson<MC_LevelData>(File.ReadAllText(SavePath()));
    }
}
