/// <summary>
/// Fixed integer identifiers for the lobby, collection, game and shared UI scenes.
/// </summary>
public static class SceneConsts
{
    public const int Lobby = 0;
    public const int Collection = 1;
    public const int Game = 2;
    public static int SharedUi = 3;
}
