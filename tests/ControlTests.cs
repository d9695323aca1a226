using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ControlTests
{
    static PointerEventData At(float x, float y) { return new PointerEventData { position = new Vector2(x, y) }; }
    static RectTransform Rect(string name) { return (RectTransform)new GameObject(name, typeof(RectTransform)).transform; }

    [Fact]
    public void OneFingerRightOfTheCarSteersAndBrakes()
    {
        GameRunCtrl run = Play.Chase();
        OneFingerContro finger = Rect("TouchZone").gameObject.AddComponent<OneFingerContro>();
        finger.TouchZone = (RectTransform)finger.transform;
        finger.camera = Camera.main;
        finger.fingerPoint = Rect("Finger");
        finger.carBackPoint = Rect("Back");
        finger.carFrontPoint = Rect("Front");
        finger.fingerPointImage = finger.gameObject.AddComponent<Image>();
        Program.Run(1.1f);
        Assert.Same(run.policeCar.GetComponent<CarDirection>(), finger.carDirection);
        finger.OnPointerDown(At(1100, 360));
        Assert.Equal(-0.6f, CnInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal(-1, CnInputManager.GetAxis("Vertical"));
        Assert.Equal(new Vector2(1100, 360), finger.fingerPoint.anchoredPosition);
    }

    [Fact]
    public void SensitiveJoystickPassesItsAxesThroughTheCurve()
    {
        Play.Fresh();
        SensitiveJoystick stick = new GameObject("Joystick").AddComponent<SensitiveJoystick>();
        stick.transform.position = new Vector3(100, 100, 0);
        stick.SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
        stick.OnDrag(At(112.5f, 87.5f));
        Assert.Equal(0.15625f, stick.HorizintalAxis.Value, 4);
        Assert.Equal(-0.15625f, stick.VerticalAxis.Value, 4);
    }

    [Fact]
    public void SteeringWheelTurnsItsAxisAndTurnsBackWhenReleased()
    {
        Play.Fresh();
        GameObject g = new GameObject("Wheel");
        g.transform.position = new Vector3(500, 500, 0);
        SteeringWheel wheel = g.AddComponent<SteeringWheel>();
        Program.Run(0.02f);
        wheel.OnPointerDown(At(600, 500));
        wheel.OnDrag(At(500, 600));
        Program.Run(0.02f);
        Assert.Equal(-0.5f, CnInputManager.GetAxis("Vertical"), 3);
        Assert.Equal(90, g.transform.eulerAngles.z, 2);
        wheel.OnPointerUp(null);
        Program.Run(0.2f);
        Assert.Equal(0, CnInputManager.GetAxis("Vertical"));
    }
}
