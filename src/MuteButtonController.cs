/*
 * This toggle mirrors GlobalData.Mute: it is loaded from it at Start and written back whenever the
 * value is set.
 */
using AssemblyCSharp;
using Assets.Scripts.Models;
using UnityEngine;

public class MuteButtonController : BaseToggleButtonController
{
    void Start()
    {
        this.IsChecked = GlobalData.Mute;
    }

    protected override void OnValueSet()
    {
        GlobalData.Mute = this.IsChecked;
    }
}
