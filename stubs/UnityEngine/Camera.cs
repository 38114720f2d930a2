// Stand-in for UnityEngine (Camera): Camera.main by the "MainCamera" tag, perspective
// screen-to-ray math over the 1920x1080 screen. Renders nothing.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in EngineLoop.s_Objects.ToArray())
                {
                    if (!go.IsLive || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        /// <summary>Ray from the near plane (0.3) through a screen point (pixels, origin bottom-left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = 2f * position.x / Screen.width - 1f;
            float ny = 2f * position.y / Screen.height - 1f;
            Transform t = transform;
            float aspect = (float)Screen.width / Screen.height;
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            var dir = new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
            Vector3 worldDir = t.rotation * dir;
            return new Ray(t.position + worldDir * 0.3f, worldDir);
        }
    }
}
