// Values match the PlayerPrefs key "gmode".
public enum GameMode
{
    Normal = 0,
    God = 1
}
