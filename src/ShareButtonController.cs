/*
 * At Awake it builds the share link: the high score and the sprite names of the last attackers
 * named crow_left and crow_right go into one parameter string. That string is encoded with
 * SecurityUtils.Encode64 and placed in the high-score URL that the base class opens on press.
 */
using Assets.Scripts;
using AssemblyCSharp;
using System.Linq;
using UnityEngine;

public class ShareButtonController : URLButtonController
{
    void Awake()
    {
        // A missing attacker leaves its slot as an empty string in the parameter.
        string crowLeftSpriteName = string.Empty;
        string crowRightSpriteName = string.Empty;

        if (GlobalData.LastAttackers.Count > 0)
        {
            GameObjectTransitionInfo crowLeft = GlobalData.LastAttackers.FirstOrDefault(l => l.Name.Equals("crow_left"));
            if (crowLeft != null)
            {
                crowLeftSpriteName = this.CleanupCrowSpriteName(crowLeft.SpriteName);                
            }
            
            GameObjectTransitionInfo crowRight = GlobalData.LastAttackers.FirstOrDefault(l => l.Name.Equals("crow_right"));
            if (crowRight != null)
            {
                crowRightSpriteName = this.CleanupCrowSpriteName(crowRight.SpriteName);
            }
        }

        string highScoreParam = string.Format(Constants.HIGH_SCORE_URL_PARAM_FORMAT, GlobalData.HighScore, crowLeftSpriteName, crowRightSpriteName);
        string encodedParam = SecurityUtils.Encode64(highScoreParam);
        this.Url = string.Format(Constants.HIGH_SCORE_URL_FORMAT, encodedParam);
    }

    /// <summary>
    /// This shortens a sprite name to a label: crow_sprite_right… becomes crow_right, other
    /// crow_sprite_… names become crow, and anything else, including null or empty, is returned
    /// unchanged.
    /// </summary>
    private string CleanupCrowSpriteName(string spriteName)
    {
        if (!string.IsNullOrEmpty(spriteName))
        {
            if (spriteName.StartsWith("crow_sprite_right"))
            {
                spriteName = "crow_right";
            }
            else if (!string.IsNullOrEmpty(spriteName) && spriteName.StartsWith("crow_sprite_"))
            {
                spriteName = "crow";
            }
        }

        return spriteName;
    }
}
