using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the scenes as the example builds them and plays them as the example's commands do.
public abstract class Play
{
    static Play()
    {
        Scenes.Register();
    }

    protected static void Menu()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Load("menu");
    }

    // The game scene after its first frame, the intro closed and play resumed unless asked for; the saved
    // preferences are cleared unless kept.
    protected static GameController Game(bool intro = false, bool keep = false)
    {
        if (!keep)
        {
            PlayerPrefs.DeleteAll();
        }
        Time.timeScale = 1;
        Host.Load("game");
        if (!intro)
        {
            GameController.Instance.SwitchIntro(false);
            GameController.Instance.SetPause(false);
        }
        return GameController.Instance;
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Commands.Run(line);
        }
    }

    protected static GameObject Find(string name)
    {
        return Commands.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static int Count(ItemType type)
    {
        return InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out var item) ? item.count : 0;
    }

    protected static void Loot(ItemType type, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameController.Instance.LootTheItem(type);
        }
    }
}
