/// <summary>
/// Kinds of animal bot, Boar (0) through Lion (5).
/// </summary>
public enum BotType
{
    Boar,
    Wolf,
    Fish,
    Goat,
    Sheep,
    Lion
}
