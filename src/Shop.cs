/*
 * On Open, loads the saved "money" amount into the shop and its label. SaveShopPrefs writes the
 * amount back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public int money;
    public Text text;

    public void Open()
    {
        money = PlayerPrefs.GetInt("money");
        text.text = money.ToString();
    }

    public void SaveShopPrefs()
    {
        PlayerPrefs.SetInt("money", money);
    }
}
