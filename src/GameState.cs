/// <summary>
/// Runing from the first hit until game over; Ending before and after.
/// </summary>
public enum GameState {
	Runing,
	Ending
}
