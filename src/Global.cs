public class Global{
	// Set while the game is paused; the countdown takes no tap then.
	public static bool m_gamePause=false;
}
