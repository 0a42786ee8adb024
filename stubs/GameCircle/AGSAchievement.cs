// Stand-in for the Amazon GameCircle SDK (not the vendor's code): one achievement as the service
// reports it.
public class AGSAchievement
{
	public string id;
	public bool isUnlocked;

	public override string ToString()
	{
		return id + (isUnlocked ? " (unlocked)" : " (locked)");
	}
}
