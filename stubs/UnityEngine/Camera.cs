// Stand-in for UnityEngine.Camera (orthographic, as the game's 2D cameras), Screen and Application.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The camera on the active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Host.all)
                    if (g.tag == "MainCamera" && g.live)
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabledFlag) return c;
                    }
                return null;
            }
        }

        // Screen pixels of a world point: the view is 2*orthographicSize high, centred on the camera, inside rect.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 cam = transform.position;
            float w = rect.width * Screen.width, h = rect.height * Screen.height, size = orthographicSize;
            float x = rect.x * Screen.width + ((p.x - cam.x) / (2f * size * w / h) + 0.5f) * w;
            float y = rect.y * Screen.height + ((p.y - cam.y) / (2f * size) + 0.5f) * h;
            return new Vector3(x, y, p.z - cam.z);
        }

        // The world point under a screen pixel: the inverse of WorldToScreenPoint.
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 cam = transform.position;
            float w = rect.width * Screen.width, h = rect.height * Screen.height, size = orthographicSize;
            float x = cam.x + ((s.x - rect.x * Screen.width) / w - 0.5f) * (2f * size * w / h);
            float y = cam.y + ((s.y - rect.y * Screen.height) / h - 0.5f) * (2f * size);
            return new Vector3(x, y, cam.z + s.z);
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        // A device on Wi-Fi; a test may choose another answer.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The addresses OpenURL was asked to open, in order.
        public static readonly List<string> OpenedURLs = new List<string>();
        public static void OpenURL(string url) => OpenedURLs.Add(url);
        public static bool Quitting { get; private set; }
        public static void Quit() => Quitting = true;
    }
}
