// Stand-in for the Unity engine: Camera, mapping screen pixels to the world and back from its transform, its size or field of view, and the Screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public int cullingMask = -1;
        public float depth;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // The half height of the view at a distance from the camera.
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z);
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * half * aspect, (position.y / Screen.height * 2f - 1f) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            if (half == 0f)
                return new Vector3(0f, 0f, local.z);
            return new Vector3((local.x / (half * aspect) + 1f) * 0.5f * Screen.width, (local.y / half + 1f) * 0.5f * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
        }
    }
}
