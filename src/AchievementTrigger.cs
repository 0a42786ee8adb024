/*
 * Unlocks the achievement picked in the inspector when a collider on layer 11 enters this object's
 * trigger, then sets the component's enabled flag to false. Colliders on other layers are ignored
 * and leave the component enabled.
 */
using UnityEngine;

public class AchievementTrigger : MonoBehaviour {

    /// <summary>
    /// Chosen in the inspector. The switch below turns each listed value into one
    /// ManagerAchievements ID.
    /// </summary>
    public Achievement achievemnet;

    public void OnTriggerEnter(Collider enteringCollider)
    {
        // Compares the layer index directly with 11, so no layer mask is involved.
        if (enteringCollider.gameObject.layer == 11)
        {
            // A value without a case unlocks nothing, but the component is still disabled
            // afterwards.
            switch (achievemnet)
            {
                case Achievement.Strangelove: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Strangelove); break;
                case Achievement.Mechanic: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_DroneMechanic); break;
                case Achievement.Grave: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_GraveRobber); break;
                case Achievement.Survivor: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Survivor); break;
                case Achievement.Nothing: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_NothingInThere); break;
                case Achievement.Sokobot: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Sokobot); break;
                case Achievement.Cannon: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_CannonBall); break;
                case Achievement.Racer: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_DroneRacer); break;
                case Achievement.Twins: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Twins); break;
                case Achievement.Syringe: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Syringe); break;
                case Achievement.Mothership: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_EnterMother); break;
                case Achievement.Portals: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Portals); break;
                case Achievement.Motherkill: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_KillMother); break;
                case Achievement.Delivery: ManagerAchievements.UnlockAchievement(ManagerAchievements.ID_Delivery); break;
            }
            enabled = false;
        }
    }
}
