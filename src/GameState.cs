/// <summary>
/// States of a round.
/// </summary>
public enum GameState {
    NEXT,
    IDLE,
    MOVE,
    ONFIRE,
    DEAD,
    FAIL,
    TRANS
}
