/*
 * Tests the start of a mission through Play scripts. The tests cover the begin-screen texts and
 * the delayed zoom and gun draw of the tutorial level. They also cover the immediate draw on a
 * later level, drag turning and pitch clamping, zoom with scope and sway, and the scope dial.
 * Camera state is read from MainCamera's field of view and Euler angles.
 */
using UnityEngine;
using Xunit;

public class MissionStartTests {
	static Camera View() {
		return Play.Get<Camera>("MainCamera");
	}

	[Fact]
	public void TutorialLevelWaitsForTheIntroThenZoomsInDrawsAndShowsTheHud() {
		Play.Fresh();
		string log = Play.Run("level 1", "load gameplay");
		Assert.Equal("5", Play.Get<TextMesh>("gunBullets").text);
		Assert.Equal("/5", Play.Get<TextMesh>("gunCapacity").text);
		Assert.Equal("1", Play.Get<TextMesh>("beginScreenObjective").text);
		Assert.Equal("Take out the target before he\nreaches the convoy.", Play.Get<TextMesh>("d2txt").text);
		// The field of view stays 60 at 1.5 s after Begin and is below 50 by 2.5 s. The start
		// event and gun draw follow by 10.5 s.
		Play.Run("tap BtnBegin", "wait 1.5");
		Assert.Equal(60f, View().fieldOfView);
		log += Play.Run("wait 1");
		Assert.True(View().fieldOfView < 50f);
		log += Play.Run("wait 8");
		Assert.Contains("GA Mission0:Details:Start", log);
		Assert.Equal("DrawGun", Play.Get<Animator>("SniperAnimator").state);
		Assert.True(Host.Named("hudItems").activeSelf);
		Assert.True(Host.Named("Drag").activeSelf);
		Assert.False(Host.Named("beginScreen").activeSelf);
	}

	[Fact]
	public void LaterLevelDrawsTheGunAtOnce() {
		Play.Returning();
		Play.Run("level 5", "load gameplay", "tap BtnBegin", "wait 0.2");
		// At 0.2 s only the hands are shown. SniperMan appears within the next 4 s.
		Assert.False(Host.Named("SniperMan").activeSelf);
		Assert.True(Host.Named("Character_Hands").activeSelf);
		Play.Run("wait 4");
		Assert.True(Host.Named("SniperMan").activeSelf);
		Assert.True(Host.Named("hudItems").activeSelf);
		// Level 5 has two enemies, so the counter reads 2.
		Assert.Equal("2", Play.Get<TextMesh>("enemiesLeftText").text);
	}

	[Fact]
	public void DragTurnsTheCameraSlowerWhenZoomedAndClampsThePitch() {
		Play.Returning();
		Play.Run("level 5", "load gameplay", "tap BtnBegin", "wait 4", "drag 30 0 30");
		float turn = View().transform.eulerAngles.y;
		Assert.InRange(turn, 1f, 90f);
		Play.Run("tap BtnZoom", "wait 2", "drag 30 0 30");
		// The same drag while zoomed must turn the camera by more than 0.1 but by at most half of
		// the unzoomed turn.
		Assert.InRange(View().transform.eulerAngles.y - turn, 0.1f, turn / 2f);
		Play.Run("tap BtnZoom", "drag 0 60 90");
		// A large vertical drag is clamped. An x angle near 300 is a pitch of -60 written in the 0
		// to 360 range.
		Assert.InRange(View().transform.eulerAngles.x, 299f, 301f);
	}

	[Fact]
	public void ZoomNarrowsTheViewShowsTheScopeAndSwaysUntilZoomedOut() {
		Play.Returning();
		Play.Run("level 5", "load gameplay", "tap BtnBegin", "wait 4", "tap BtnZoom", "wait 3");
		Assert.InRange(View().fieldOfView, 17f, 18.5f);
		Assert.True(Host.Named("zoomScope").activeSelf);
		Assert.False(Host.Named("aim").activeSelf);
		Assert.NotEqual(Quaternion.identity, Host.Named("CameraParent").transform.localRotation);
		Play.Run("tap BtnZoom");
		// Zooming out restores 60 at once, with no wait.
		Assert.Equal(60f, View().fieldOfView);
		Assert.False(Host.Named("zoomScope").activeSelf);
		Assert.True(Host.Named("aim").activeSelf);
	}

	[Fact]
	public void ScopeDialSetsTheZoomLevelWithoutTurningTheCamera() {
		Play.Returning();
		Play.Run("level 2", "load gameplay", "tap BtnBegin", "wait 11", "drag 0 30 30");
		Assert.InRange(Play.Get<MouseLook>("MainCamera").zoomLevel, 0.3f, 1f);
		// On level 2 a vertical drag sets zoomLevel between 0.3 and 1 while all the camera's Euler
		// angles stay zero.
		Assert.Equal(Vector3.zero, View().transform.eulerAngles);
	}
}
