/*
 * Drives three on-screen controls with synthetic pointer events in a chase from Play.Chase, then
 * reads the shared CnInputManager axes or the control's own axis values.
 */
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ControlTests
{
    static PointerEventData At(float x, float y) { return new PointerEventData { position = new Vector2(x, y) }; }

    [Fact]
    public void OneFingerRightOfTheCarSteersAndBrakes()
    {
        GameRunCtrl run = Play.Chase();
        OneFingerContro finger = Object.FindObjectOfType<OneFingerContro>();
        Program.Run(1.1f);
        Assert.Same(run.policeCar.GetComponent<CarDirection>(), finger.carDirection);
        // A press at (1100, 360) is expected to give steering −0.6 and Vertical −1, and to move
        // the finger marker there.
        finger.OnPointerDown(At(1100, 360));
        Assert.Equal(-0.6f, CnInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"));
        Assert.Equal(new Vector2(1100, 360), finger.fingerPoint.anchoredPosition);
    }

    [Fact]
    public void SensitiveJoystickPassesItsAxesThroughTheCurve()
    {
        Play.Chase();
        SensitiveJoystick stick = Object.FindObjectOfType<SensitiveJoystick>();
        // With zero tangents at both keys the curve is 3t² − 2t³, so a raw 0.25 becomes 0.1875 −
        // 0.03125 = 0.15625; the drag is expected to give that magnitude on both axes.
        stick.SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
        stick.OnDrag(At(162.5f, 137.5f));
        Assert.Equal(0.15625f, stick.HorizintalAxis.Value, 4);
        Assert.Equal(-0.15625f, stick.VerticalAxis.Value, 4);
    }

    [Fact]
    public void SteeringWheelTurnsItsAxisAndTurnsBackWhenReleased()
    {
        Play.Chase();
        SteeringWheel wheel = Object.FindObjectOfType<SteeringWheel>();
        // Dragging from (1230, 150) to (1130, 250) turns the wheel to 90° and reads −0.5; release
        // returns the axis to 0 within 0.2 s.
        wheel.OnPointerDown(At(1230, 150));
        wheel.OnDrag(At(1130, 250));
        Program.Run(0.02f);
        Assert.Equal(-0.5f, CnInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal(90, wheel.transform.eulerAngles.z, 2);
        wheel.OnPointerUp(null);
        Program.Run(0.2f);
        Assert.Equal(0, CnInputManager.GetAxis("Horizontal"));
    }
}
