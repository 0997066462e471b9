/// <summary>
/// One clip per member in SoundManager.clips, in this order.
/// </summary>
public enum SFX
{
    theme,
    halloweenTheme,
    jinglebell,
    openGame,
    popUpOpen,
    popUpClose,
    clickSFX,
    unboxPresent
}
