/*
 * Builds the end-of-round screen. Awake lifts the panel seven units above the camera and copies
 * saved positions from GlobalData.TransitionBucket onto the cached scene objects and the camera.
 * It then clears the bucket so those positions are applied once. Start reports achievements and
 * starts a coroutine that, after half a second, bounces the panel down to just above the camera,
 * and ads appear only when that tween ends. OnGUI redraws the last and best scores beside the
 * panel every GUI event, so the labels follow it while it falls.
 */
using Assets.Scripts.Models;
using Assets.Scripts.Utils;
using AssemblyCSharp;
using System.Collections;
using UnityEngine;

public class GameOverController : BaseMonoBehaviour
{
    private GUIStyle style;

    /// <summary>
    /// Offsets are in world units from the panel's position: the score sits left of centre, the
    /// best score right, both slightly lower.
    /// </summary>
    private Vector3 scoreOffset = new Vector3() { x = -1.3f, y = -0.2f };
    private Vector3 bestOffset = new Vector3() { x = 0.9f, y = -0.2f };

    #region properties

    /// <summary>
    /// Valid only after Awake has cached "gameover".
    /// </summary>
    private GameObjectWrapper GameOver
    {
        get { return ObjectCache["gameover"]; }
    }

    #endregion

    void Awake()
    {
        Init();
        // Caching must come before every ObjectCache lookup below, and these names are the keys
        // those lookups use.
        ObjectCache.Cache("bg", "bg1", "crow_left", "crow_right", "scorebox", "gameover", "new_badge");
        //curtain
        var pos = this.transform.position;
        // Starts seven units above the camera so LoadMenu can drop the panel into view.
        pos.y = MainCamera.Transform.position.y + 7f;
        this.transform.position = pos;

        // Each entry is applied only if present. The bucket is nulled afterwards so a later load
        // of this scene does not reapply old positions.
        if (GlobalData.TransitionBucket != null)
        {
            var transBg = GlobalData.TransitionBucket["bg"];
            if (transBg != null)
            {
                ObjectCache["bg"].Transform.position = transBg.Position;
            }
            var transBg1 = GlobalData.TransitionBucket["bg1"];
            if (transBg1 != null)
            {
                ObjectCache["bg1"].Transform.position = transBg1.Position;
            }
            var transMainCam = GlobalData.TransitionBucket["Main Camera"];
            if (transMainCam != null)
            {
                MainCamera.Transform.position = transMainCam.Position;
            }
            var transCrowLeft = GlobalData.TransitionBucket["crow_left"];
            if (transCrowLeft != null)
            {
                ObjectCache["crow_left"].Transform.position = transCrowLeft.Position;
                // If the animator was off when play ended, the saved sprite is shown and the
                // animator stays off so it cannot replace that frame.
                if (!transCrowLeft.IsAnimatorEnabled)
                {
                    ObjectCache["crow_left"].SpriteRenderer.sprite = GlobalData.TrollResourceCache.GetSprite(transCrowLeft.SpriteName);
                    ObjectCache["crow_left"].Animator.enabled = false;
                }
            }
            var transCrowRight = GlobalData.TransitionBucket["crow_right"];
            if (transCrowRight != null)
            {
                ObjectCache["crow_right"].Transform.position = transCrowRight.Position;
                if (!transCrowRight.IsAnimatorEnabled)
                {
                    ObjectCache["crow_right"].SpriteRenderer.sprite = GlobalData.TrollResourceCache.GetSprite(transCrowRight.SpriteName);
                    ObjectCache["crow_right"].Animator.enabled = false;
                }
            }

            GlobalData.TransitionBucket = null;
        }

        if (GlobalData.NewHighScore)
        {
            ObjectCache["new_badge"].SpriteRenderer.enabled = true;
            // Cleared right after showing the badge, so it appears only for the round that set the
            // record.
            GlobalData.NewHighScore = false;
        }

        // Each listed object found in the cache is moved to x = 0, and names the cache lacks are
        // skipped.
        foreach (var lastAttacker in GlobalData.LastAttackers)
        {
            var attacker = ObjectCache[lastAttacker.Name];
            if (attacker != null)
            {
                if (attacker.Transform.position.x != 0)
                {
                    attacker.SetPositionX(0);
                }
            }
        }

        style = new GUIStyle();
        style.font = GlobalData.ResourceCache.GetFont("Fonts/small_bold_pixel-7");
        // Size 110 is measured in the 1136x640 design space that GuiUtils scales from.
        style.fontSize = 110;
        style.fontStyle = FontStyle.Normal;
        style.normal.textColor = Color.black;
        style.alignment = TextAnchor.LowerCenter;
    }

    // Use this for initialization
    void Start()
    {
        GlobalData.ReportDefeatedTrollAchievements();
        StartCoroutine(LoadMenu());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            this.ChangeLevel("Start");
    }

    private IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(0.5f);
        // Target y is 0.4 above the camera, so from the start height the panel falls 6.6 units in
        // 0.8 s. The oncompletetarget argument makes iTween call LoadMenuComplete on this object.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", MainCamera.Transform.position.y + 0.4f, "time", 0.8, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "LoadMenuComplete", "oncompletetarget", gameObject));
    }

    private void LoadMenuComplete()
    {
        // Ads wait until the panel has finished landing.
        AdUtils.ShowAds();
    }

    void OnGUI()
    {
        // Both labels use a 60x32 design-unit box with the shared style.
        GuiUtils.DrawTextAdjacent(transform, GlobalData.lastScore.ToString(), 60, 32, style, scoreOffset);
        GuiUtils.DrawTextAdjacent(transform, GlobalData.HighScore.ToString(), 60, 32, style, bestOffset);
    }
}
