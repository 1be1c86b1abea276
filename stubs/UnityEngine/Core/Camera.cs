// Stand-in for Unity's Camera: an orthographic camera (looking along its forward, +z unrotated)
// whose screen mapping uses Screen.width/height, orthographicSize and aspect = width/height.
namespace UnityEngine {
    public class Camera : Behaviour {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera tagged MainCamera on an active scene object.
        public static Camera main {
            get {
                foreach (GameObject g in Engine.objects) {
                    if (!g.Live || g.tag != "MainCamera") continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        // x, y in pixels (y up from the bottom); z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                               (p.y / orthographicSize + 1f) * 0.5f * Screen.height, p.z);
        }

        // The ray through that screen point, from the camera's plane along its forward.
        public Ray ScreenPointToRay(Vector3 position) {
            var p = new Vector3((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                                (position.y / Screen.height * 2f - 1f) * orthographicSize, 0f);
            return new Ray(transform.position + transform.rotation * p, transform.rotation * Vector3.forward);
        }
    }
}
