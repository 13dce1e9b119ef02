/// <summary>
/// Stages of the tutorial; START, value 0, is the only one.
/// </summary>
public enum TutorialStages
{
    START
}
