/// <summary>
/// The order matches Controller's per-mode tables and chapterNames.
/// </summary>
public enum GameMode
{
    normal,
    hardest,
    challenge,
    halloween,
    ocean,
    christmas
}
