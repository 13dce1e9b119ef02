/*
 * This toggle shows whether the tutorial is on, and writes the inverse to
 * GlobalData.TutorialDisabled whenever it is set.
 */
using AssemblyCSharp;
using Assets.Scripts.Models;
using UnityEngine;

public class TutorialButtonController : BaseToggleButtonController
{
    void Start()
    {
        this.IsChecked = !GlobalData.TutorialDisabled;
    }

    protected override void OnValueSet()
    {
        GlobalData.TutorialDisabled = !this.IsChecked;
    }
}
