/*
 * Runs the in-game tutorial box in stages. It starts with the climbing instructions;
 * CompleteClimbing swaps in the flick instructions and reveals two gesture sprites;
 * CompleteTutorial shows a farewell, hides the gestures and overlay, and later slides the box
 * away. Each text change slides the box up, swaps Text at the top and slides back down, with
 * iTween oncomplete messages chaining the steps by method name. OnGUI draws Text beside the box
 * every frame, and BirdController and ClimbingControls read Climbed, Flicked and Completed.
 */
using AssemblyCSharp;
using Assets.Scripts.Models;
using Assets.Scripts.Utils;
using System.Collections;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Carries the next text and the name of the method to call once the box has slid back down.
    /// </summary>
    private class TextUpdateEvent
    {
        public TextUpdateEvent(string text, string onCompleteMethodName)
        {
            this.Text = text;
            this.OnCompleteMethodName = onCompleteMethodName;
        }

        public string Text { get; set;  }

        public string OnCompleteMethodName { get; set; }
    }

    private GUIStyle style;
    
    public TutorialStages TutorialStage;

    private GameObjectWrapper overlay;
    private GameObjectWrapper flickLeftGesture;
    private GameObjectWrapper flickRightGesture;

    /// <summary>
    /// This offset places the drawn text to the left of the box; only its y changes later, in
    /// CompleteTutorial.
    /// </summary>
    private Vector3 textOffset = new Vector3()
    {
        x = -1.2f
    };

    public string climbInstructions = "Tap the buttons in the \ncorrect order to climb.";
    public string flickInstructions = "Flick the birds away \nto protect the climber!";
    /// <summary>
    /// Each slide moves the box 2 units over 0.2 s.
    /// </summary>
    private float slideBy = 2f;
    private float slideSpeed = 0.2f;

    public string Text { get; set; }

    public bool Climbed { get; set; }

    public bool Flicked { get; set; }

    public bool Completed { get; set; }

    void Awake()
    {
        // With the tutorial off, only the sprites of Tutorial-tagged objects are hidden; the
        // objects themselves stay active.
        if (GlobalData.TutorialDisabled)
        {
            foreach (GameObject tutorialGameObject in GameObject.FindGameObjectsWithTag("Tutorial"))
            {
                tutorialGameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
        this.overlay = new GameObjectWrapper(GameObject.Find("tutorial_overlay"));
        this.flickLeftGesture = new GameObjectWrapper(GameObject.Find("flick_left"));
        this.flickRightGesture = new GameObjectWrapper(GameObject.Find("flick_right"));
        
        this.style = new GUIStyle();
        this.style.font = GlobalData.ResourceCache.GetFont("Fonts/Minecraftia-Regular");
        this.style.fontSize = 25;
        this.style.fontStyle = FontStyle.Normal;
        this.style.normal.textColor = Color.black;
        this.style.alignment = TextAnchor.LowerLeft;

        this.TutorialStage = TutorialStages.START;   

        this.Text = this.climbInstructions;
    }

    void OnGUI()
    {
        GuiUtils.DrawTextAdjacent(this.transform, this.Text, 60, 32, this.style, this.textOffset);
    }

    public void CompleteClimbing()
    {
        this.Climbed = true;
        // The box slides up, swaps to the flick text, slides down, and only then shows the flick
        // gestures.
        UpdateText(new TextUpdateEvent(this.flickInstructions, "ShowFlickGestures"));
    }

    private void UpdateText(TextUpdateEvent textUpdateEvent)
    {
        iTween.MoveBy(gameObject, iTween.Hash("y", this.slideBy, "time", this.slideSpeed, "easeType", iTween.EaseType.linear,
                "oncomplete", "SlideDown", "oncompletetarget", gameObject, "oncompleteparams", textUpdateEvent));
    }

    /// <summary>
    /// This runs by name when the up-slide finishes. The text changes while the box is at its
    /// highest point, and the down-slide then calls the event's method.
    /// </summary>
    private void SlideDown(TextUpdateEvent textUpdateEvent)
    {
        this.Text = textUpdateEvent.Text;

        iTween.MoveBy(gameObject, iTween.Hash("y", -this.slideBy, "time", this.slideSpeed, "easeType", iTween.EaseType.linear,
                "oncomplete", textUpdateEvent.OnCompleteMethodName, "oncompletetarget", gameObject));
    }

    private void ShowFlickGestures()
    {
        this.flickLeftGesture.SpriteRenderer.enabled = this.flickRightGesture.SpriteRenderer.enabled = true;
    }

    public void CompleteTutorial()
    {
        this.Completed = true;
        this.Flicked = true;

        // Each call raises the text offset by 0.1. The gestures and overlay are hidden right away,
        // before the farewell slide finishes.
        this.textOffset.y += 0.1f;
        UpdateText(new TextUpdateEvent("Good luck!", "StartSlideUp"));

        this.flickRightGesture.SpriteRenderer.enabled = false;
        this.flickLeftGesture.SpriteRenderer.enabled = this.overlay.SpriteRenderer.enabled = false;
    }

    private void StartSlideUp()
    {
        StartCoroutine(SlideUp());
    }

    /// <summary>
    /// The farewell is held for 2 s, then the box slides up 2 units and is not brought back down.
    /// </summary>
    private IEnumerator SlideUp()
    {
        yield return new WaitForSeconds(2f);
        iTween.MoveBy(gameObject, iTween.Hash("y", this.slideBy, "time", this.slideSpeed, "easeType", iTween.EaseType.linear));
    }
}
