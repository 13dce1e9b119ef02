/*
 * On press, it opens the platform leaderboard. If the user is not signed in, it signs in and
 * reports GlobalData.HighScore first, and shows the board only if both steps succeed.
 */
using AssemblyCSharp;
using Assets.Scripts;
using GooglePlayGames;
using UnityEngine;

public class LeaderboardButtonController : MonoBehaviour
{
    void OnMouseDown()
    {
        this.GoToLeaderboard();
    }

    private void GoToLeaderboard()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((success) =>
            {
                Debug.Log("Social authentication: " + success);
                if (success)
                {
                    // The high score is submitted only on this fresh sign-in path; a user who is
                    // already signed in gets the board without a report.
                    Social.ReportScore(GlobalData.HighScore, Constants.LEADERBOARD_ID, suc =>
                    {
                        Debug.Log("Report Score: " + suc);
                        if (suc)
                        {
                            this.ShowLeaderBoard();
                        }
                    });
                }
            });
        }
        else
        {
            this.ShowLeaderBoard();
        }
    }

    private void ShowLeaderBoard()
    {
        // Build types other than GOOGLE_PLAY and AMAZON show nothing.
        if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.GOOGLE_PLAY)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(Constants.LEADERBOARD_ID);
        }
        else if (GlobalData.AndroidBuildType == GlobalData.AndroidBuildTypes.AMAZON)
        {
            ((GameCircleSocial)Social.Active).ShowLeaderboardUI();
        }
    }
}
