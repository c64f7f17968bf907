/*
 * Stand-in for the game server, in process: it switches the player's current character (0 for
 * none) to dstID only when srcID is the one it holds, and answers the current one.
 */
public class GameServer
{
	private int m_currentCharacter;

	public int ChangeCharacter(int srcID, int dstID)
	{
		if (srcID == m_currentCharacter)
			m_currentCharacter = dstID;
		return m_currentCharacter;
	}
}
