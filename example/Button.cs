// Stands in for the UI button's click wiring (the engine's Button.onClick set up in the editor):
// the `click NAME` command presses the active GameObject named NAME that has a Button and calls
// its onClick.
using UnityEngine;

public class Button : MonoBehaviour
{
    public System.Action onClick;
}
