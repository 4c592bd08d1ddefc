/*
 * Holds string constants that serve as the stored keys for shared game settings.
 */
using UnityEngine;

public class Prefs
{
    // Общие параметры игры
    public const string GameMode = "GameMode";
    public const string Difficulty = "Dificulty";
    public const string MatchCoins = "MatchCoins";
}
