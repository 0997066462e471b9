/// <summary>
/// One level's choice, its number and mode, as Controller.ActiveGame and GameController.SetUp take
/// it.
/// </summary>
public class LevelData
{
    public int level;
    public GameMode mode;
}
