/*
 * Each instance is one on-screen climb button bound to a limb. Only a highlighted button moves the
 * climber: it calls the matching ClimberController climb method and clears the highlight. Pressing
 * a button that is not highlighted plays an error sound and shows the error sprite. Highlight is
 * called from outside, or at Start when highlighted is already set, and before the first tutorial
 * climb it also shows the button's arrow hint.
 */
using AssemblyCSharp;
using Assets.Scripts.Models;
using UnityEngine;

public class ClimbingControls : BaseMonoBehaviour {
    public ClimberController.Limbs limb;
    public ClimberController climber;

    public Sprite defaultSprite;
    public Sprite depressedSprite;
    public Sprite depressedErrorSprite;
    public Sprite highlightedSprite;

    private AudioClip buttonErrorSound;
    
    public bool highlighted;

    private TutorialController tutorialController;
    private GameObjectWrapper tutorialThrobber;

    // Use this for initialization
    void Start ()
    {
        this.climber = GameObject.Find("climber_base").GetComponent<ClimberController>();

        if (!GlobalData.TutorialDisabled)
        {
            this.tutorialController = GameObject.Find("tutorialbox").GetComponent<TutorialController>();
        }

        // Every button needs a child named arrow. It is the tutorial hint that Highlight shows and
        // a correct press hides.
        this.tutorialThrobber = new GameObjectWrapper(this.transform.FindChild("arrow").gameObject);

        if (this.highlighted)
        {
            this.Highlight();
        }

        this.buttonErrorSound = GlobalData.ResourceCache.GetAudioClip("Sounds/ButtonError");
    }

    void OnMouseDown()
    {
        if (this.highlighted)
        {
            switch (limb)
            {
                case ClimberController.Limbs.LEFT:
                    this.climber.LeftClimb();
                    break;
                case ClimberController.Limbs.RIGHT:
                    this.climber.RightClimb();
                    break;
                case ClimberController.Limbs.UP:
                    this.climber.UpClimb();
                    break;
            }

            // One press uses up the highlight, so a second tap counts as an error until Highlight
            // runs again.
            this.highlighted = false;
            this.spriteRenderer.sprite = depressedSprite;
            this.tutorialThrobber.SpriteRenderer.enabled = false;   
        }
        else
        {
            this.PlayOneShot(this.buttonErrorSound);
            this.spriteRenderer.sprite = depressedErrorSprite;
        }
    }

    void OnMouseUp()
    {
        // On release the button returns to the default sprite from either pressed sprite.
        this.highlighted = false;
        this.spriteRenderer.sprite = defaultSprite;
    }

    public void Highlight()
    {
        this.highlighted = true;
        this.spriteRenderer.sprite = highlightedSprite;

        // The arrow is shown only while the tutorial is on and the first climb has not happened.
        if (this.tutorialController != null && !this.tutorialController.Climbed)
        {
            this.tutorialThrobber.SpriteRenderer.enabled = true;
        }
    }
}
