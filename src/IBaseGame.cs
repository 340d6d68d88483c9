/// <summary>
/// Marks a game; nothing calls through it.
/// </summary>
public interface IBaseGame {
}
