/// <summary>
/// Shortcuts to the running game and its manager; CannonHeroGameMgr sets both.
/// </summary>
public static class CH {
    public static CannonHero Game;
    public static CannonHeroGameMgr GM;
}
