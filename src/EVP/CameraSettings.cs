/*
 * Plain serializable data classes holding default tuning values for a smooth-follow camera and an
 * orbit camera, with no logic of their own. [System.Serializable] lets Unity show them as nested
 * groups in the Inspector, and [Space(5)] adds gaps there.
 */
using UnityEngine;

namespace EVP
{

    [System.Serializable]
    public class CameraSmoothFollowSettings
    {
        public float distance = 10;
        public float height = 5;
        public float viewHeightRatio = 0.5f;
        [Space(5)]
        public float heightDamping = 2;
        public float rotationDamping = 3;
        [Space(5)]
        public bool followVelocity = true;
        public float velocityDamping = 5;
    }

    [System.Serializable]
    public class CameraOrbitSettings
    {
        public float distance = 10;
        [Space(5)]
        public float horizontalSpeed = 5.0f;
        public float verticalSpeed = 2.5f;
        public float distanceSpeed = 10.0f;
        [Space(5)]
        public float minVerticalAngle = -20;
        public float maxVerticalAngle = 80;
        public float minDistance = 5;
        /// <summary>
        /// The default orbit distance of 10 lies inside this 5 to 50 range.
        /// </summary>
        public float maxDistance = 50;
        [Space(5)]
        public float orbitDamping = 4;
        public float distanceDamping = 4;
    }

}
