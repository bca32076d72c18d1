/// <summary>
/// The type of Game_start.TestLev, which nothing reads.
/// </summary>
public class LevelName {
}
