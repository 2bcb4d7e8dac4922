// Stand-in for the project's modified copy of Unity Standard Assets' FirstPersonController
// (UnityStandardAssets.Characters.FirstPerson): each frame it turns by the look input in m_MouseLook.sens_V
// and, while CanWalk, walks by the Horizontal/Vertical input axes; its camera is the one in its children.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float WalkSpeed = 5f;
        public MouseLook m_MouseLook = new MouseLook();

        public bool CanWalk { get; set; } = true;

        /// <summary>The Camera in its children; a child camera at eye height (0.8) is made if there is none.</summary>
        public Camera Camera
        {
            get
            {
                var camera = GetComponentInChildren<Camera>(true);
                if (camera != null) return camera;
                var eye = new GameObject("FirstPersonCharacter");
                eye.transform.SetParent(transform, false);
                eye.transform.localPosition = new Vector3(0, 0.8f, 0);
                return eye.AddComponent<Camera>();
            }
        }

        void Update()
        {
            m_MouseLook.LookRotation(transform, Camera.transform);
            if (!CanWalk) return;
            var move = transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal");
            move.y = 0;
            transform.position += move * WalkSpeed * Time.deltaTime;
        }
    }

    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        /// <summary>The look input (a swipe, each axis -1..1): x turns the body, y tilts the camera; it is used up by the next frame.</summary>
        public Vector2 sens_V;

        public void LookRotation(Transform character, Transform camera)
        {
            character.localRotation *= Quaternion.Euler(0, sens_V.x * XSensitivity, 0);
            camera.localRotation *= Quaternion.Euler(-sens_V.y * YSensitivity, 0, 0);
            sens_V = Vector2.zero;
        }
    }
}
