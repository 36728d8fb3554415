/*
 * Holds the player's money, loaded from PlayerPrefs "money" in Start (0 if never saved).
 * UpdateScore writes it to the label. Death and Win both clear isActive, show the matching
 * GameController screen and pause the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public bool isActive = true;
    public int money;
    public Text text;

    void Start()
    {
        money = PlayerPrefs.GetInt("money");
    }

    public void UpdateScore()
    {
        // The label changes only when this is called, not when money changes.
        text.text = money.ToString();
    }

    public void Death()
    {
        isActive = false;
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.SetPause(true);
    }

    public void Win()
    {
        isActive = false;
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.SetPause(true);
    }
}
