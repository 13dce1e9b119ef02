/*
 * Drives one attacking bird: after a delay it jumps to a fixed height above the climber and tweens
 * straight onto it, and contact reports the climber dead unless a flick calls FlyAway first. Past
 * a score threshold, and once the tutorial is off or finished, each dive has a random chance to
 * show a troll from GlobalData.TrollMap instead of the animated bird. Each flick sends the bird
 * back to its starting x, shortens the next dive and the wait before it, and the retreat tween's
 * completion calls StartAttack, so attacks repeat until the climber dies. All birds share one
 * audio source kept in GlobalData.
 */
using AssemblyCSharp;
using Assets.Scripts.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BirdController : BaseMonoBehaviour
{
    private GameObject climber;
    private ClimberController climberController;
    private float originalX;
    private AudioClip crowCaw;
    /// <summary>
    /// Each flick lowers attackTime by 0.03 while it is above 0.5, so from 0.9 it stops at about
    /// 0.48 after 14 flicks; attackDelay shrinks the same way until it is at or below 1.0.
    /// </summary>
    private static float ATTACK_TIME_STEP = 0.03f;
    private static float ATTACK_DELAY_STEP = 0.03f;
    private static float ATTACK_TIME_THRESHOLD = 0.5f;
    private static float ATTACK_DELAY_THRESHOLD = 1.0f;
    private static float FLY_AWAY_TIME = 1.2f;
    public static string TROLL_SOUND_FORMAT = "Sounds/Trolls/{0}";
    public static string TROLL_SPRITE_FORMAT = "Sprites/troll/{0}";

    public RuntimeAnimatorController attackAnimationController;
    public RuntimeAnimatorController flyAwayAnimationController;

    public float firstAttackDelay = 3.0f;
    public float attackTime = 0.9f;
    /// <summary>
    /// This is the wait inside Attack before the next dive. The retreat tween passes it to
    /// StartAttack, and every flick lowers it.
    /// </summary>
    public float attackDelay = 3.0f;
    /// <summary>
    /// The bird is moved to this height above the climber before each dive, so every dive covers
    /// the same vertical distance.
    /// </summary>
    private float heightAboveClimber = 2.6f;

    /// <summary>
    /// A troll appears when Random.Range(0, 100) is above this; with 85 the values 86 to 99 hit, a
    /// 14% chance.
    /// </summary>
    public int trollThreshold = 85;
    /// <summary>
    /// The climber's altitudeCount must be above this (at least 5 with the value 4) before trolls
    /// can appear.
    /// </summary>
    private int trollScoreThreshold = 4;
    
    /// <summary>
    /// This is true from the start of a dive until a flick, and FlyAway ignores flicks while it is
    /// false.
    /// </summary>
    private bool attacking;
    private TutorialController tutorialController;

    // Animation
    private float toggleSpeed = 0.05f;
    /// <summary>
    /// HitColorToggle switches between this color and the original, one step every toggleSpeed
    /// seconds.
    /// </summary>
    private Color toggleColour = Color.red;

    /// <summary>
    /// Holds the troll chosen for the current dive, or null for a bird dive; FlyAway records it as
    /// defeated and clears it.
    /// </summary>
    private Troll troll;


	// Use this for initialization
	void Awake ()
    {
        // The bird audio source is created once and survives scene loads, so later birds and later
        // Climb scenes reuse it.
        if (GlobalData.BirdAudioSource == null)
        {
            GameObject initializer = Instantiate(GlobalData.ResourceCache["Prefabs/buttonAudioSource"]) as GameObject;
            if (initializer != null)
            {
                DontDestroyOnLoad(initializer);
                GlobalData.BirdAudioSource = new GameObjectWrapper(initializer);
            }
        }

        climber = GameObject.Find("climber_base");
        climberController = climber.GetComponent<ClimberController>();
        crowCaw = GlobalData.ResourceCache.GetAudioClip("Sounds/Caw");

        originalX = transform.position.x;

        // With the tutorial on, Awake starts no attack; the first dive begins only when
        // StartAttack or StartAttacks is called.
        if (!GlobalData.TutorialDisabled)
        {
            this.tutorialController = GameObject.Find("tutorialbox").GetComponent<TutorialController>();
        }
        else
        {
            this.StartAttack(firstAttackDelay);
        }
    }

    private AudioClip GetTrollAudio(string name)
    {
        string path = string.Format(TROLL_SOUND_FORMAT, name);
        return GlobalData.ResourceCache.GetAudioClip(path);
    }

    IEnumerator Attack(float delay = 3)
    {
        yield return new WaitForSeconds(delay);

        // If the climber is already dead, no tween starts, so this bird schedules no further
        // StartAttack.
        if (!climberController.dead)
        {
            this.attacking = true;            

            // Trolls are possible only past the altitude threshold and with the tutorial off or
            // completed; every other case uses the bird animation and the caw.
            if (climberController.altitudeCount > this.trollScoreThreshold && 
                (GlobalData.TutorialDisabled || (this.tutorialController != null && this.tutorialController.Completed)))
            {
                int trollHit = UnityEngine.Random.Range(0, 100);
                if (trollHit > trollThreshold)
                {                   
                    int trollIndex = UnityEngine.Random.Range(0, GlobalData.TrollMap.Count);
                    this.troll = GlobalData.TrollMap.Values.ElementAt(trollIndex);

                    if (this.troll.AudioClip != null)
                    {
                        this.PlayOneShot(this.troll.AudioClip);
                    }
                    else
                    {
                        this.PlayOneShot(this.crowCaw);
                    }
                    
                    this.spriteRenderer.sprite = this.troll.Sprite;
                    // The animator is turned off while the troll sprite is shown; the bird
                    // branches turn it back on and restore the attack controller.
                    this.animator.enabled = false;
                }
                else
                {
                    this.PlayOneShot(this.crowCaw);
                    // TutorialEnabled is true only while the tutorial is on and not completed.
                    // When the tutorial is off, && stops before reading tutorialController, which
                    // is null then.
                    this.animator.SetBool("TutorialEnabled", !GlobalData.TutorialDisabled && !this.tutorialController.Completed);
                    this.animator.enabled = true;
                    this.animator.runtimeAnimatorController = this.attackAnimationController;
                }
            }
            else
            {
                this.PlayOneShot(this.crowCaw);
                this.animator.SetBool("TutorialEnabled", !GlobalData.TutorialDisabled && !this.tutorialController.Completed);
                this.animator.enabled = true;
                this.animator.runtimeAnimatorController = this.attackAnimationController;
            }

            Vector3 newPos = transform.position;
            newPos.y = climber.transform.position.y + heightAboveClimber;
            transform.position = newPos;
        
            // The tween heads linearly to the climber's position as sampled now. When it ends, it
            // sends UpdateTransitionInfo to this object.
            iTween.MoveTo(gameObject, iTween.Hash("position", climber.transform.position, "time", attackTime, "easeType", iTween.EaseType.linear,
                "oncomplete", "UpdateTransitionInfo", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Every object tagged Crow must carry a BirdController; each starts after its own
    /// firstAttackDelay.
    /// </summary>
    public static void StartAttacks()
    {
        foreach (GameObject bird in GameObject.FindGameObjectsWithTag("Crow"))
        {
            BirdController bc = bird.GetComponent<BirdController>();
            bc.StartAttack(bc.firstAttackDelay);
        }
    }

    /// <summary>
    /// This is also the oncomplete target of the retreat tween, which passes attackDelay as the
    /// argument.
    /// </summary>
    public void StartAttack(float delay)
    {
        StartCoroutine(Attack(delay));
    }

    public void FlyAway()
    {
        // Flicks do nothing once the climber is dead or when the bird is not in a dive.
        if (!climberController.dead && this.attacking)
        {
            this.StartHitColorToggle();

            if (this.troll != null)
            {
                GlobalData.AddDefeatedTroll(this.troll);
                this.troll = null;
            }

            if (attackTime > ATTACK_TIME_THRESHOLD)
            {
                attackTime -= ATTACK_TIME_STEP;
            }
            if (attackDelay > ATTACK_DELAY_THRESHOLD)
            {
                attackDelay -= ATTACK_DELAY_STEP;
            }

            this.attacking = false;

            animator.runtimeAnimatorController = this.flyAwayAnimationController;
            // The bird retreats horizontally to its starting x. On completion the tween calls
            // StartAttack with the attackDelay just lowered, which schedules the next dive.
            iTween.MoveTo(gameObject, iTween.Hash("x", this.originalX, "time", FLY_AWAY_TIME, "easeType", iTween.EaseType.linear,
                "oncomplete", "StartAttack", "oncompletetarget", gameObject, "oncompleteparams", attackDelay));

            // The first flick during the tutorial completes it; Flicked makes this run only once.
            if (this.tutorialController != null && !this.tutorialController.Flicked)
            {
                this.tutorialController.Flicked = true;
                this.tutorialController.CompleteTutorial();
            }
        }
    }

    private void StartHitColorToggle()
    {
        StartCoroutine(HitColorToggle());
    }

    /// <summary>
    /// The sprite flashes red twice over about 0.15 s (red, original, red, original), with 0.05 s
    /// between changes.
    /// </summary>
    IEnumerator HitColorToggle()
    {
        Color original = this.spriteRenderer.color;
        this.spriteRenderer.color = this.toggleColour;
        yield return new WaitForSeconds(toggleSpeed);
        this.spriteRenderer.color = original;
        yield return new WaitForSeconds(toggleSpeed);
        this.spriteRenderer.color = this.toggleColour;
        yield return new WaitForSeconds(toggleSpeed);
        this.spriteRenderer.color = original;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            // Contact with the Player-tagged collider reports death to the climber, passing this
            // bird's wrapper.
            ClimberController climber = this.climber.GetComponent<ClimberController>();
            climber.Dead(this.GameObjectWrapper);
        }
    }

    protected override void PlayOneShot(AudioClip clip, float volumeScale = 1)
    {
        // Anything the shared source is playing is stopped first, so one bird's sound cuts off
        // another's; when muted, it still stops the source but plays nothing.
        GlobalData.BirdAudioSource.AudioSource.Stop();

        if (!GlobalData.Mute)
        {
            GlobalData.BirdAudioSource.AudioSource.PlayOneShot(clip, volumeScale);
        }
    }
}
