/*
 * Drives the climber: LeftClimb and RightClimb each tween one limb group up by climbBy, and once
 * both are extended UpClimb tweens the body up and resets them. Altitude counts whole cycles.
 * altitudeIncrease flips on every limb move, so only the first limb move of a cycle adds to the
 * score and raises LimbHeight. Touching both limbs first (during the tutorial) starts the bird
 * attacks. Dead stops input, drops the climber under physics, records the score and attacker, and
 * moves to GameOver.
 */
using AssemblyCSharp;
using Assets.Scripts;
using Assets.Scripts.Models;
using Assets.Scripts.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClimberController : BaseMonoBehaviour
{
    public LimbController leftLimbs;
    public LimbController rightLimbs;
    private GameObject limbHeight;
    private AudioClip icePick;
    private AudioClip deadSfx;

    private float climbBy = 0.2f;
    private float climbSpeed = 0.1f;
    private int altitudeIncrement = 1;
    private bool altitudeIncrease = false;
    private GUIStyle style;
    public int altitudeCount = 0;
    private TutorialController tutorialController;
    public bool dead = false;
    /// <summary>
    /// Draws the score text 0.1 units below the score icon.
    /// </summary>
    private Vector3 scoreOffset = new Vector3()
    {
        y = -0.1f
    };
    public ClimbingControls leftButton;
    public ClimbingControls rightButton;
    public ClimbingControls upButton;

    private GameObjectWrapper scoreIcon
    {
        get
        {
            return ObjectCache["score_icon"];
        }
    }

    void Awake()
    {
        // HasPlayedOnce is set here, so from now on ShouldShowAd allows banners on the start
        // scene. ObjectCache must be filled before the tutorial box and score icon are read.
        Init();
        AdUtils.RequestAd();
        AdUtils.HideAdsIfShowing();
		GlobalData.HasPlayedOnce = true;
        GlobalData.LastAttackers.Clear();
        ObjectCache.Cache("bg", "bg1", "crow_left", "crow_right", "score_icon", "tutorialbox");

        leftLimbs = GameObject.Find("LeftLimbs").GetComponent<LimbController>();
        rightLimbs = GameObject.Find("RightLimbs").GetComponent<LimbController>();
        limbHeight = GameObject.Find("LimbHeight");
        icePick = GlobalData.ResourceCache.GetAudioClip("Sounds/IcePick");
        deadSfx = GlobalData.ResourceCache.GetAudioClip("Sounds/Dead");
        // With the tutorial disabled the controller stays null, so StartBirdAttacks never starts
        // attacks from this script.
        if (!GlobalData.TutorialDisabled)
        {
            tutorialController = ObjectCache["tutorialbox"].GameObject.GetComponent<TutorialController>();
        }

        style = new GUIStyle();
        style.font = GlobalData.ResourceCache.GetFont("Fonts/small_bold_pixel-7");
        style.fontSize = 75;
        style.fontStyle = FontStyle.Normal;
        style.normal.textColor = Color.black;
        style.alignment = TextAnchor.LowerLeft;

        
    }

    /// <summary>
    /// Sets the same flag on the body and all four limb bodies. Dead passes false so the whole
    /// climber falls under physics.
    /// </summary>
    public void SetKinematic(bool kinematic)
    {
        rigidbody2D.isKinematic = rightLimbs.leg.rigidbody2D.isKinematic =
            rightLimbs.arm.rigidbody2D.isKinematic =
            leftLimbs.leg.rigidbody2D.isKinematic =
            leftLimbs.arm.rigidbody2D.isKinematic =
            kinematic;
    }

    public void ToggleKinematic()
    {
        SetKinematic(!rigidbody2D.isKinematic);
    }

    public void UpClimb()
    {
        // Needs both limbs extended; it then clears them and the altitude toggle, so the next
        // cycle starts fresh.
        if (!dead && leftLimbs.extended && rightLimbs.extended)
        {
            leftLimbs.extended = rightLimbs.extended = altitudeIncrease = false;

            iTween.MoveBy(gameObject, iTween.Hash("y", climbBy, "time", climbSpeed, "easeType", iTween.EaseType.linear));
            leftButton.Highlight();
            rightButton.Highlight();
        }
    }

    void StartBirdAttacks()
    {
        // Only fires while the tutorial exists and hasn't recorded a climb yet, which means once
        // per run.
        if (tutorialController != null && !tutorialController.Climbed)
        {
            tutorialController.CompleteClimbing();
            BirdController.StartAttacks();
        }
    }

    public void LeftClimb()
    {
        if (!dead && !leftLimbs.extended)
        {
            // Trace from false: Left flips it to true and altitude goes +1, Right flips it back to
            // false with no change, then Up forces false. Net +1 altitude and +0.2 LimbHeight per
            // cycle.
            altitudeIncrease = !altitudeIncrease;
            leftLimbs.extended = true;
            IncreaseAltitude();
            // iTween calls PlayClink on this object when the move ends and passes the moved limb
            // group.
            iTween.MoveBy(leftLimbs.gameObject, iTween.Hash("y", climbBy, "time", climbSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "PlayClink", "oncompletetarget", gameObject, "oncompleteparams", leftLimbs));
            if (rightLimbs.extended)
            {
                upButton.Highlight();
                StartBirdAttacks();
            }
        }
    }

    public void RightClimb()
    {
        if (!dead && !rightLimbs.extended)
        {
            altitudeIncrease = !altitudeIncrease;
            rightLimbs.extended = true;
            IncreaseAltitude();
            iTween.MoveBy(rightLimbs.gameObject, iTween.Hash("y", climbBy, "time", climbSpeed, "easeType", iTween.EaseType.linear, "oncomplete", "PlayClink", "oncompletetarget", gameObject, "oncompleteparams", rightLimbs));
            if (leftLimbs.extended)
            {
                upButton.Highlight();
                StartBirdAttacks();
            }
        }
    }

    void IncreaseAltitude()
    {
        if (altitudeIncrease)
        {
            Vector3 newPosition = limbHeight.transform.position;
            newPosition.y += climbBy;
            limbHeight.transform.position = newPosition;

            altitudeCount += altitudeIncrement;
        }
    }

    void OnGUI()
    {
        GuiUtils.DrawTextAdjacent(scoreIcon.Transform, string.Format(Constants.SCORE_STRING_FORMAT, altitudeCount), 32, 32, style, scoreOffset);
    }

    void PlayClink(LimbController limbController)
    {
        // The tween may finish after death, so the sound and chips are skipped then.
        if (!dead)
        {
            PlayOneShot(icePick, 1);
            Animator iceChips = limbController.transform.FindChild("ice_chips").GetComponent<Animator>();
            iceChips.Play("IceChips");
        }
    }

    /// <summary>
    /// Expects an int under "limbs" and a bool-convertible value under "extended". UP and unknown
    /// values change nothing.
    /// </summary>
    void SetExtended(Hashtable parameters)
    {
        Limbs limb = (Limbs)((int)parameters["limbs"]);
        bool extended = Convert.ToBoolean(parameters["extended"]);

        switch (limb)
        {
            case Limbs.LEFT:
                leftLimbs.extended = extended;
                break;
            case Limbs.RIGHT:
                rightLimbs.extended = extended;
                break;
            case Limbs.BOTH:
                leftLimbs.extended = extended;
                rightLimbs.extended = extended;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets dead first, so every climb method and pending clink is ignored from here on.
    /// </summary>
    public void Dead(GameObjectWrapper attacker)
    {
        dead = true;
        PlayOneShot(deadSfx, 1);
        SetKinematic(false);
        // Camera, backgrounds and crows are handed to ChangeLevel along with the target scene.
        List<GameObjectWrapper> objectsToDestroy = new List<GameObjectWrapper>()
        {
            MainCamera,
            ObjectCache["bg"],
            ObjectCache["bg1"],
            ObjectCache["crow_left"],
            ObjectCache["crow_right"]
        };

        // The high score is stored before the scene change.
        GlobalData.SetHighScoreIfHigher(altitudeCount);
        GlobalData.LastAttackers.Add(attacker.TransitionInfo);
        if (attacker.Transform.position.x != 0)
        {
            attacker.SetPositionX(0);
        }

        ChangeLevel("GameOver", 1, objectsToDestroy);
    }

    public enum Limbs
    {
        LEFT,
        RIGHT,
        UP,
        BOTH
    }
}
