/*
 * Room 73's best score and coin total live in PlayerPrefs, and each reads 0 until it is first
 * saved.
 */
using UnityEngine;

/// <summary>
/// Room 73's saved best score and coins.
/// </summary>
public static class Level073Utils
{
    public static void SetBestScore(int score)
    {
        // Only a strictly higher score replaces the record; an equal or lower one is dropped.
        if (score > GetBestScore())
        {
            PlayerPrefs.SetInt("level073BestScore", score);
        }
    }

    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt("level073BestScore", 0);
    }

    public static void AddCoins(int count)
    {
        PlayerPrefs.SetInt("level073Coins", PlayerPrefs.GetInt("level073Coins", 0) + count);
    }
}
