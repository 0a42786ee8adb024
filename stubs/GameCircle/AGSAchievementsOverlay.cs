// Stand-in for the Amazon GameCircle SDK (not the vendor's code): the achievements overlay, the
// registered achievements as labels over the game until Back (Escape) hides it.
using UnityEngine;

internal class AGSAchievementsOverlay : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) enabled = false;
	}

	void OnGUI()
	{
		GUILayout.Label("ACHIEVEMENTS");
		foreach (AGSAchievement achievement in AGSAchievementsClient.List())
		{
			GUILayout.Label(achievement.ToString());
		}
	}
}
