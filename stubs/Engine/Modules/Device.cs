// Stand-in for the engine's Screen and SystemInfo: they describe an Android phone stand-in held in
// landscape.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920×1080 and 420 dpi; the engine reports the actual display, which changes
        /// with orientation.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static float dpi => 420f;
    }

    public enum DeviceType
    {
        Handheld = 1
    }

    public enum NPOTSupport
    {
        Full = 2
    }

    public static class SystemInfo
    {
        static string uniqueId;

        /// <summary>
        /// Every property here except the identifier is a fixed value, where the engine queries the
        /// device.
        /// </summary>
        public static string operatingSystem => "Android OS 10 / API-29 (StandIn)";
        public static string deviceModel => "StandIn Android Phone";
        public static string deviceName => "<unknown>";
        public static DeviceType deviceType => DeviceType.Handheld;

        // Stable for this machine, in the form the engine gives on Android (32 hex digits).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    // Derived from the host machine and user names, not from any device.
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    uniqueId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return uniqueId;
            }
        }

        public static int graphicsDeviceID => 0;
        public static string graphicsDeviceName => "StandIn GPU";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.OpenGLES3;
        public static string graphicsDeviceVendor => "StandIn";
        public static int graphicsDeviceVendorID => 0;
        public static string graphicsDeviceVersion => "OpenGL ES 3.2";
        public static int graphicsMemorySize => 1024;
        public static bool graphicsMultiThreaded => true;
        public static int graphicsShaderLevel => 50;
        public static int maxTextureSize => 8192;
        public static NPOTSupport npotSupport => NPOTSupport.Full;
        public static int processorCount => 8;
        public static int processorFrequency => 2000;
        public static string processorType => "ARM64 FP ASIMD AES";
        public static bool supportsAccelerometer => true;
        public static bool supportsComputeShaders => true;
        public static bool supportsGyroscope => true;
        public static bool supportsImageEffects => true;
        public static bool supportsInstancing => true;
        public static bool supportsLocationService => true;
        public static bool supportsMotionVectors => true;
        public static bool supportsRenderTextures => true;
        public static bool supportsShadows => true;
        public static int systemMemorySize => 4096;
    }
}
