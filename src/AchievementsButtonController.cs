/*
 * When the button is pressed, the local user is signed in first if needed, then the platform's
 * achievements screen opens. Defeated trolls are reported just before that screen is shown.
 */
using AssemblyCSharp;
using Assets.Scripts;
using GooglePlayGames;
using UnityEngine;

public class AchievementsButtonController : MonoBehaviour
{
    void OnMouseDown()
    {
        this.GoToAchievements();
    }

    private void GoToAchievements()
    {
        if (!Social.localUser.authenticated)
        {
            // The callback runs when the sign-in attempt ends. On failure the result is only
            // logged and nothing is shown.
            Social.localUser.Authenticate((success) =>
            {
                Debug.Log("Social authentication: " + success);
                if (success)
                {
                    this.ShowAchievements();
                }
            });
        }
        else
        {
            this.ShowAchievements();
        }
    }

    private void ShowAchievements()
    {
        GlobalData.ReportDefeatedTrollAchievements();
        
        // Build types other than GOOGLE_PLAY and AMAZON report the trolls but show no screen.
        if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.GOOGLE_PLAY)
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.AMAZON)
        {
            ((GameCircleSocial)Social.Active).ShowAchievementsUI();
        }
    }
}
