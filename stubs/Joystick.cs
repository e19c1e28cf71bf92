// Replacement for the engine maker's touch-pad script Joystick, written from its callers in src/; not the real thing.
using System;
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 position;
	public int tapCount;

	// A touch on this pad's GUITexture gives its tapCount, and its offset from the centre over half the size.
	public void Update() {
		GUITexture gui = GetComponent<GUITexture>();
		Rect r = gui.pixelInset;
		tapCount = 0;
		position = Vector2.zero;
		foreach (Touch touch in Input.touches) {
			if (!gui.HitTest(touch.position)) continue;
			tapCount = touch.tapCount;
			position = new Vector2(
				Math.Clamp((touch.position.x - r.x - r.width / 2) / (r.width / 2), -1f, 1f),
				Math.Clamp((touch.position.y - r.y - r.height / 2) / (r.height / 2), -1f, 1f));
		}
	}
}
