/*
 * Holds the fixed achievement identifier strings and forwards unlock requests to AGCAchievements.
 * Callers read an ID through one of the read-only properties and pass it to UnlockAchievement,
 * which submits it only when AGCAchievements reports it is ready. Nothing in this class assigns
 * the fields after initialization.
 */
using UnityEngine;

public static class ManagerAchievements {
	/// <summary>
	/// Each value is passed unchanged to SubmitAchievement, so editing a string changes which
	/// achievement an unlock call targets.
	/// </summary>
	private static string _id_Strangelove = "clarc_achievement_Strangelove";
	private static string _id_DroneMechanic = "clarc_achievement_DroneMechanic";
	private static string _id_GraveRobber = "clarc_achievement_GraveRobber";
	private static string _id_Survivor = "clarc_achievement_Surviver";
	private static string _id_NothingInThere = "clarc_achievement_Nothing";
	private static string _id_Sokobot = "clarc_achievement_Sokobot";
	private static string _id_AccidentalRevenge = "clarc_achievment_EnemyKillByAccident";
	private static string _id_CannonBall = "clarc_achievement_Cannon";
	private static string _id_DroneRacer = "clarc_achievement_DroneRace";
	private static string _id_Twins = "clarc_achievement_Twins";
	private static string _id_Syringe = "clarc_achievement_Syringe";
	private static string _id_EnterMother = "clarc_achievement_EnterMother";
	private static string _id_Portals = "clarc_achievement_Portals";
	private static string _id_KillMother = "clarc_achievement_KillMother";
	private static string _id_Delivery = "clarc_achievement_Delivery";

	public static string ID_Strangelove { get { return _id_Strangelove; } }
	public static string ID_DroneMechanic { get { return _id_DroneMechanic; } }
	public static string ID_GraveRobber { get { return _id_GraveRobber; } }
	public static string ID_Survivor { get { return _id_Survivor; } }
	public static string ID_NothingInThere { get { return _id_NothingInThere; } }
	public static string ID_Sokobot { get { return _id_Sokobot; } }
	public static string ID_AccidentalRevenge { get { return _id_AccidentalRevenge; } }
	public static string ID_CannonBall { get { return _id_CannonBall; } }
	public static string ID_DroneRacer { get { return _id_DroneRacer; } }
	public static string ID_Twins { get { return _id_Twins; } }
	public static string ID_Syringe { get { return _id_Syringe; } }
	public static string ID_EnterMother { get { return _id_EnterMother; } }
	public static string ID_Portals { get { return _id_Portals; } }
	public static string ID_KillMother { get { return _id_KillMother; } }
	public static string ID_Delivery { get { return _id_Delivery; } }

	#pragma warning disable 612, 618
	public static bool UnlockAchievement(string id) {
		// While AchievementsReady is false the request is dropped and not stored, so the caller
		// must call again later.
		if (AGCAchievements.AchievementsReady) {
			AGCAchievements.SubmitAchievement(id, 100f);
		}
		return false;
	}
	#pragma warning restore 612, 618
}
