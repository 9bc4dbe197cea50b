/*
 * Toggles a boolean flag and shows sprite_on or sprite_off on the attached Image to match it, with
 * every setter routing through setState so the flag and sprite stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnOffButtonScript : MonoBehaviour {
	private Image image;
	public bool pressed;
	public Sprite sprite_on;
	public Sprite sprite_off;

	void Awake () {
		image = GetComponent<Image> ();
	}

	void Start () {
		image.sprite = pressed ? sprite_on : sprite_off;
	}

	public bool isStateOn(){
		return pressed;
	}

	public bool isStateOff(){
		return !pressed;
	}

	public void setState(bool on){
		pressed = on;
		image.sprite = pressed ? sprite_on : sprite_off;
	}

	public void setStateOn(){
		setState (true);
	}

	public void setStateOff(){
		setState (false);
	}

	public void switchState(){
		// Passing the current off-state as the new value flips the flag, so false becomes true and
		// true becomes false.
		setState (isStateOff ());
	}

}
