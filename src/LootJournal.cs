/*
 * Shows a short-lived list of text messages in a child UI Text. A repeating SlowUpdate subtracts
 * the tick interval from each message's remaining time, redraws the messages still alive, and
 * hides the whole object once none remain. AddText shows the object, appends a message and redraws
 * at once.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
    private List<LootMessage> _messages;
    private Text _text;
    public float baseTime = 5;
    public float slowUpdateRate = 1;

    public List<LootMessage> messages
    {
        get
        {
            if (_messages == null)
            {
                _messages = new List<LootMessage>();
            }
            return _messages;
        }
    }

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }

    void Start()
    {
        if (messages.Count > 0)
        {
            messages.Clear();
        }
        foreach (var m in messages)
        {
            m.time = baseTime;
        }
        InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
    }

    void SlowUpdate()
    {
        // A journal that is not active in the hierarchy skips the tick entirely, so its messages
        // do not age while hidden.
        if (gameObject.activeInHierarchy)
        {
            var sb = new StringBuilder();

            for (int i = 0; i < messages.Count; i++)
            {
                messages[i].time -= slowUpdateRate;
                if (messages[i].time > 0)
                {
                    sb.AppendLine(messages[i].text);
                }
                else
                {
                    // Removing at i shifts the next message into slot i, so i is stepped back to
                    // visit that message on the next pass.
                    messages.RemoveAt(i);
                    i--;
                }
            }
            if (messages.Count > 0)
            {
                text.text = sb.ToString();
            }
            else
            {
                // Hide also empties the list, so reopening starts with no old messages.
                Hide();
            }
        }
    }

    public void Hide()
    {
        messages.Clear();
        gameObject.SetActive(false);
    }

    public void AddText(string str, bool on)
    {
        gameObject.SetActive(on);
        AddText(str);
    }

    public void AddText(string str)
    {
        // SlowUpdate below takes one tick off every message; give it back, so adding only redraws.
        foreach (var m in messages)
        {
            m.time += slowUpdateRate;
        }
        // Example with baseTime 5 and rate 1: the message starts at 6, the immediate SlowUpdate
        // takes it to 5, and it is removed on the fifth timer tick after that.
        messages.Add(new LootMessage(str, baseTime + slowUpdateRate));
        SlowUpdate();
    }
}

/// <summary>
/// Holds one message string and its remaining display time in seconds; LootJournal changes the time
/// in place.
/// </summary>
public class LootMessage
{
    public string text;
    public float time;

    public LootMessage()
    {
    }

    public LootMessage(string txt, float tm)
    {
        text = txt;
        time = tm;
    }
}
