/*
 * Keeps the selected car and the unlock flags in PlayerPrefs under the GameData field names.
 * Player's Id and SetCarBool write the same keys, so a value either side saves is what the other
 * reads on its next Load. Load fills gameData, giving car 1001 and all locked when nothing is
 * saved. Save writes every value and then flushes.
 */
using UnityEngine;

/// <summary>
/// Reads and writes gameData through PlayerPrefs, on the same keys Player uses: the field names.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public GameData gameData = new GameData();

    public void Load()
    {
        gameData._id = PlayerPrefs.GetInt(nameof(GameData._id), 1001);
        gameData.Carlock_two = GetBool(nameof(GameData.Carlock_two));
        gameData.Carlock_three = GetBool(nameof(GameData.Carlock_three));
        gameData.Carlock_four = GetBool(nameof(GameData.Carlock_four));
        gameData.Carlock_five = GetBool(nameof(GameData.Carlock_five));
        gameData.Carlock_six = GetBool(nameof(GameData.Carlock_six));
    }

    public void Save()
    {
        PlayerPrefs.SetInt(nameof(GameData._id), gameData._id);
        SetBool(nameof(GameData.Carlock_two), gameData.Carlock_two);
        SetBool(nameof(GameData.Carlock_three), gameData.Carlock_three);
        SetBool(nameof(GameData.Carlock_four), gameData.Carlock_four);
        SetBool(nameof(GameData.Carlock_five), gameData.Carlock_five);
        SetBool(nameof(GameData.Carlock_six), gameData.Carlock_six);
        PlayerPrefs.Save();
    }

    private static bool GetBool(string key)
    {
        // Only a stored 1 reads as true; a missing key or any other number is false.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
