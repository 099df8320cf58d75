using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each character's max level and the EXP needed to leave each level, read from the characters JSON.
/// The id is the CharacterId name, e.g. "GreenDragon".
/// </summary>
public static class CharactersData
{
    /// <summary>
    /// The order of the saved CharacterType.
    /// </summary>
    public enum CharacterId
    {
        GreenDragon,
        BlueDragon,
        MofumofuDevil,
        RedDragon,
    }

    [System.Serializable]
    private class Character
    {
        public string id;
        public int maxLevel;
        // requiredExp[level - 1] is the EXP to leave that level; the top level has one too, so a
        // full bar can be shown there.
        public int[] requiredExp;
    }

    [System.Serializable]
    private class CharacterList
    {
        public Character[] characters;
    }

    private static Dictionary<string, Character> _characters = new Dictionary<string, Character>();

    public static void LoadFromJson(string json)
    {
        _characters = new Dictionary<string, Character>();
        foreach (Character character in JsonUtility.FromJson<CharacterList>(json).characters)
        {
            _characters[character.id] = character;
        }
    }

    public static int GetMaxLevel(string id)
    {
        return _characters[id].maxLevel;
    }

    public static int GetRequiredExpToNextLevel(string id, int level)
    {
        return _characters[id].requiredExp[level - 1];
    }
}
