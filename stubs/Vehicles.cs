// Stand-in for Standard Assets car input (UnityStandardAssets.Vehicles.Car): the on-screen axes drive the car.
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarUserControl : MonoBehaviour
    {
        public bool mobileController, useAccelerometerForSteer;
        public float turnSpeed = 90f, acceleration = 20f;

        // "Horizontal" turns the car about y; "Vertical" speeds its Rigidbody along forward, and the car
        // drives where it heads.
        private void FixedUpdate()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (!mobileController || body == null)
                return;
            float speed = (Quaternion.Inverse(transform.rotation) * body.velocity).z + CnInputManager.GetAxis("Vertical") * acceleration * Time.deltaTime;
            transform.rotation = transform.rotation * Quaternion.Euler(0, CnInputManager.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
            body.velocity = transform.forward * speed;
        }
    }
}
