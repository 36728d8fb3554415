/// <summary>
/// Story stages, declared in order from Born through AntiRad.
/// </summary>
public enum HistoryState
{
    Born,
    Sign,
    Newspaper,
    Radio,
    AntiRad
}
