/*
 * Keeps the player's data on the client: the current character, null until the server names one.
 */
public class PlayerCharacter
{
	public int m_id;
}

public class ClientDataManager : TMonoSingleton<ClientDataManager>
{
	private PlayerCharacter m_currentCharacter;

	public PlayerCharacter GetCurrentCharacter() => m_currentCharacter;

	public void SetCurrentCharacter(int id)
	{
		m_currentCharacter = new PlayerCharacter { m_id = id };
	}
}
