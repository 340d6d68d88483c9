/// <summary>
/// Called when a game ends, with its score and the coins it earned.
/// </summary>
public delegate void GameEndCallback(int score, int coin);

/// <summary>
/// Called when a coin is picked, with its value.
/// </summary>
public delegate void CoinPickedCallback(int coin);

/// <summary>
/// Called when the score changes, with the new score.
/// </summary>
public delegate void ScoredCallback(int score);

/// <summary>
/// Called when a shot has ended.
/// </summary>
public delegate void ShotEndCallback();
