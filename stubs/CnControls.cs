// Stand-in for CnControls: virtual axes, the manager that reads them, and a simple on-screen joystick.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class VirtualAxis
    {
        public string Name;
        public float Value;

        public VirtualAxis(string name) => Name = name;
    }

    public static class CnInputManager
    {
        static List<VirtualAxis> axes = new List<VirtualAxis>();

        static CnInputManager()
        {
            // The test host's reset empties the registered axes here; CnControls itself has no
            // such hook.
            Host.OnReset += () => axes.Clear();
        }

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            axes.Remove(axis);
            axes.Add(axis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis) => axes.Remove(axis);

        // The value of the first non-zero registered axis of that name, else 0.
        public static float GetAxis(string name) => axes.Find(a => a.Name == name && a.Value != 0)?.Value ?? 0;
    }

    [Flags]
    public enum ControlMovementDirection { Horizontal = 1, Vertical = 2, Both = 3 }

    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public ControlMovementDirection JoystickMoveAxis = ControlMovementDirection.Both;
        public VirtualAxis HorizintalAxis { get; private set; }
        public VirtualAxis VerticalAxis { get; private set; }

        protected virtual void OnEnable()
        {
            HorizintalAxis = HorizintalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(HorizintalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        protected virtual void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizintalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        // The allowed part of the offset from the centre, at most MovementRange long, over MovementRange.
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Unlike the CnControls joystick, which moves its stick graphic and can hide it on
            // release, this stub moves nothing on screen. It only sets the two axis values,
            // measured from the object's own position.
            float x = (JoystickMoveAxis & ControlMovementDirection.Horizontal) != 0 ? eventData.position.x - transform.position.x : 0;
            float y = (JoystickMoveAxis & ControlMovementDirection.Vertical) != 0 ? eventData.position.y - transform.position.y : 0;
            float m = Math.Max((float)Math.Sqrt(x * x + y * y), MovementRange);
            HorizintalAxis.Value = x / m;
            VerticalAxis.Value = y / m;
        }

        public void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

        public void OnPointerUp(PointerEventData eventData) => HorizintalAxis.Value = VerticalAxis.Value = 0;
    }
}
