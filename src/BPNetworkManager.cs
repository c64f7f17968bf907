/*
 * Sends requests to the game server and applies its answers to ClientDataManager.
 */
public class BPNetworkManager : TMonoSingleton<BPNetworkManager>
{
	private GameServer m_server = new GameServer();

	public void ChangeCharacter(int srcID, int dstID)
	{
		ClientDataManager.Instance.SetCurrentCharacter(m_server.ChangeCharacter(srcID, dstID));
	}
}
