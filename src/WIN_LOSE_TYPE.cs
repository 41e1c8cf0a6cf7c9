/// <summary>
/// The result of a battle, as GameStatic.SetWinOrLose takes it.
/// </summary>
public enum WIN_LOSE_TYPE
{
    lose = 0,
    win = 1
}
