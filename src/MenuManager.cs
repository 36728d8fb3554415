/*
 * Menu-scene manager that loads saved player values into a serializable struct on Start and saves
 * them back before loading the game scene. It also stores the chosen game mode under gmode.
 */
using UnityEngine;
using System;

public class MenuManager : MonoBehaviour {

    [System.Serializable]
    public struct PlayerData
    {
        public int scores, health, energy, fullnes, blockGround, blockStone, blockWood, blockGrass;

    }

    public GameObject textLoading;
    public PlayerData playerData;
	
	// Use this for initialization
	void Start () {
        LoadPlayerData();
	}

    public void SetGameMode(int x)
    {
        PlayerPrefs.SetInt("gmode", x); 
    }


    public void LoadPlayerData()
    {
        playerData.scores = PPLoad("scores", 0);
        // Health, energy and fullness default to 50; every other value defaults to 0.
        playerData.health = PPLoad("health", 50);
        playerData.energy = PPLoad("energy", 50);
        playerData.fullnes = PPLoad("fullnes", 50);
        playerData.blockGround = PPLoad("blockGround", 0);
        playerData.blockStone = PPLoad("blockStone", 0);
        playerData.blockWood = PPLoad("blockWood", 0);
        playerData.blockGrass = PPLoad("blockGrass", 0);
    }

    public void SavePlayerData()
    {
        PlayerPrefs.SetInt("scores", playerData.scores);
        PlayerPrefs.SetInt("health", playerData.health);
        PlayerPrefs.SetInt("energy", playerData.energy);
        PlayerPrefs.SetInt("fullnes", playerData.fullnes);
        PlayerPrefs.SetInt("blockGround", playerData.blockGround);
        PlayerPrefs.SetInt("blockStone", playerData.blockStone);
        PlayerPrefs.SetInt("blockWood", playerData.blockWood);
        PlayerPrefs.SetInt("blockGrass", playerData.blockGrass);
    }

    public void StartGame()
    {
        SavePlayerData();
        Application.LoadLevel("game");
    }

    /// <summary>
    /// Writes the default into PlayerPrefs when the key is missing, so later loads and
    /// SavePlayerData see the same value as this read.
    /// </summary>
    int PPLoad(string str, int idef)
    {
        if (!PlayerPrefs.HasKey(str)) PlayerPrefs.SetInt(str, idef);
        return PlayerPrefs.GetInt(str); 
    }
}
