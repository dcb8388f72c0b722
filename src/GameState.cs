/// <summary>
/// Game state enum with the single value playing.
/// </summary>
public enum GameState
{
	playing
}
