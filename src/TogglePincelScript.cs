/*
 * Empty marker type used to find brush toggles when moving them between palettes.
 */
using UnityEngine;

public class TogglePincelScript : MonoBehaviour {
}
