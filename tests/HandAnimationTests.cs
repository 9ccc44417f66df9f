/*
 * Tracks the menu's hand guide over 1.25 seconds. It samples the local offsets of four child
 * objects, which move vertically, horizontally, diagonally and along a curve. It also samples the
 * hand texture's pixel inset as it sweeps from the screen centre toward a target.
 */
using UnityEngine;
using Xunit;

public class HandAnimationTests {
	static void Near(Vector3 p, float x, float y, float within = 1f) {
		// The z of p is compared against 0 too, so it must also be near 0. On failure the message
		// shows x and y.
		Assert.True(Vector3.Distance(p, new Vector3(x, y, 0f)) < within, p.x + ", " + p.y);
	}

	static Vector3 At(string name) {
		return Host.Named(name).transform.localPosition;
	}

	static Vector3 Inset() {
		Rect r = Play.Get<GUITexture>("HandTexture").pixelInset;
		return new Vector3(r.x, r.y, 0f);
	}

	[Fact]
	public void BouncesOutAndBackFollowsTheCurveAndSweepsTowardTheTarget() {
		Play.Fresh();
		Play.Run("load menu");
		Vector3 target = Play.Get<Camera>("MenuCamera").WorldToScreenPoint(Host.Named("HandTarget").transform.position);
		// The inset starts at (400, 240), the centre of the stub's default 800x480 screen.
		Near(Inset(), 400f, 240f);
		Play.Run("wait 0.5");
		Near(At("HandVertical"), 0f, 20f);
		Near(At("HandHorizontal"), 20f, 0f);
		Near(At("HandAcross"), 20f, 20f);
		Near(At("HandCurve"), 10f, 20f);
		// At 0.5 s the inset is halfway between the centre and the target's screen point, within 2
		// pixels.
		Near(Inset(), (400f + target.x) / 2f, (240f + target.y) / 2f, 2f);
		Play.Run("wait 0.5");
		Near(At("HandVertical"), 0f, 0f);
		Near(At("HandHorizontal"), 0f, 0f);
		Near(At("HandAcross"), 0f, 0f);
		Play.Run("wait 0.25");
		Near(At("HandVertical"), 0f, 10f);
		// At 1.25 s each offset is half its 0.5 s peak, for example 10 of 20 up and (5, 10) of
		// (10, 20) along the curve.
		Near(At("HandCurve"), 5f, 10f);
	}
}
