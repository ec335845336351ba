/*
 * Shows the music-mute flag at start and, when toggled, mutes or unmutes everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggleButton : BaseToggle
{
    void Start()
    {
        _toggle.isOn = GlobalGameManager.Instance.MuteMusic;
    }

    protected override void OnToggleValueChanged(bool isOn)
    {
        GlobalGameManager.Instance.MuteAll(isOn);
        base.OnToggleValueChanged(isOn);
    }
}
