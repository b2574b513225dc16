// Stand-in for the Standard Assets' CrossPlatformInputManager: buttons and axes come straight from
// UnityEngine.Input.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name)
        {
            return UnityEngine.Input.GetButton(name);
        }

        public static float GetAxis(string name)
        {
            return UnityEngine.Input.GetAxis(name);
        }
    }
}
