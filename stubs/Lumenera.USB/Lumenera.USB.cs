// Stand-in for Lumenera's camera SDK (Lumenera.USB over the native lucamapi driver) and its USB cameras.
// Only the members that takeMultipleCamFastFrame calls. The cameras are simulated: LUCAM_CAMERAS of them
// (2 when unset), each 8-bit monochrome 320 x 240 sub-sampled by LUCAM_SUBSAMPLE (1 when unset), computing
// every frame from its snapshot settings.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Lumenera.USB
{
    public static class dll
    {
        public enum LucamPixelFormat { PF_8 }
        public enum LucamShutterType { TYPE_I__GLOBAL_SHUTTER }
        public enum LucamDemosaicMethod { METHOD_2X2__FOR_NG_CAM }
        public enum LucamCorrectionMatrix { FORMAT_MATRIX__CALIBRATE_PER_UNIT }

        public struct LucamFrameFormat
        {
            public int X, Y, Width, Height;
            public LucamPixelFormat PixelFormat;
            public int SubSampleX, SubSampleY, BinningX, BinningY, FlagsX, FlagsY, Size;
        }

        public struct LucamSnapshot
        {
            public float Exposure, ExposureDelay, flReserved1, flReserved2;
            public float Gain, GainRed, GainBlue, GainGrn1, GainGrn2, StrobeDelay, Timeout;
            public LucamFrameFormat Format;
            public LucamShutterType ShutterType;
            public int StrobeFlags;
            public bool UseHwTrigger;
        }

        public struct LucamConversion
        {
            public LucamDemosaicMethod DemosaicMethod;
            public LucamCorrectionMatrix CorrectionMatrix;

            public LucamConversion(LucamDemosaicMethod demosaicMethod, LucamCorrectionMatrix correctionMatrix)
            {
                DemosaicMethod = demosaicMethod;
                CorrectionMatrix = correctionMatrix;
            }
        }

        public static int LucamNumCameras()
        {
            string cameras = Environment.GetEnvironmentVariable("LUCAM_CAMERAS");
            return string.IsNullOrEmpty(cameras) ? 2 : int.Parse(cameras);
        }

        // The cameras are monochrome: each raw pixel becomes three equal bytes.
        public static void LucamConvertFrameToRgb24(IntPtr camera, byte[] dest, byte[] src, int width, int height,
            LucamPixelFormat pixelFormat, ref LucamConversion conversion)
        {
            // This stub ignores camera, pixelFormat and conversion and copies each 8-bit value
            // into all three bytes. The SDK's conversion instead demosaics and colour-corrects
            // according to the conversion's DemosaicMethod and CorrectionMatrix.
            for (int i = 0; i < width * height; i++)
            {
                dest[3 * i] = dest[3 * i + 1] = dest[3 * i + 2] = src[i];
            }
        }
    }

    public static class api
    {
        // open camera handles (each open gives a new one, its camera's number in the low byte) and the snapshots each has taken
        private static Dictionary<IntPtr, int> taken = new Dictionary<IntPtr, int>();
        private static Dictionary<int, KeyValuePair<IntPtr[], dll.LucamSnapshot[]>> syncs =
            new Dictionary<int, KeyValuePair<IntPtr[], dll.LucamSnapshot[]>>();
        private static int lastHandle, opened;

        public static IntPtr CameraOpen(int index)
        {
            if (index < 1 || index > dll.LucamNumCameras())
                throw new ArgumentOutOfRangeException("index", index, "no such camera");
            IntPtr camera = new IntPtr(++opened * 256 + index);
            taken[camera] = 0;
            return camera;
        }

        public static void CameraClose(IntPtr camera)
        {
            taken.Remove(camera);
        }

        public static dll.LucamFrameFormat GetFormat(IntPtr camera)
        {
            if (!taken.ContainsKey(camera))
                throw new ArgumentException("camera is not open", "camera");
            dll.LucamFrameFormat format = new dll.LucamFrameFormat();
            // The stub returns the same fixed 320 x 240 format for every open camera, whereas a
            // real camera reports its own current frame format.
            format.Width = 320;
            format.Height = 240;
            format.PixelFormat = dll.LucamPixelFormat.PF_8;
            string subSample = Environment.GetEnvironmentVariable("LUCAM_SUBSAMPLE");
            format.SubSampleX = format.SubSampleY = string.IsNullOrEmpty(subSample) ? 1 : int.Parse(subSample);
            format.BinningX = format.BinningY = 1;
            format.Size = format.Width * format.Height;
            return format;
        }

        public static int EnableSynchronousSnapshots(int count, IntPtr[] cameras, dll.LucamSnapshot[] settings)
        {
            for (int i = 0; i < count; i++)
                GetFormat(cameras[i]);
            syncs[++lastHandle] = new KeyValuePair<IntPtr[], dll.LucamSnapshot[]>(
                (IntPtr[])cameras.Clone(), (dll.LucamSnapshot[])settings.Clone());
            return lastHandle;
        }

        // Every camera exposes at once; each frame is a stripe pattern, its slope set by the camera's number,
        // shifted by each snapshot that camera takes, its brightness following Exposure x Gain.
        public static void TakeSynchronousSnapshots(int handle, byte[][] buffers)
        {
            KeyValuePair<IntPtr[], dll.LucamSnapshot[]> sync;
            if (!syncs.TryGetValue(handle, out sync))
                throw new ArgumentException("synchronous snapshots are not enabled on this handle", "handle");
            IntPtr[] cameras = sync.Key;
            dll.LucamSnapshot[] settings = sync.Value;
            float exposure = 0;
            for (int i = 0; i < cameras.Length; i++)
                exposure = Math.Max(exposure, settings[i].Exposure);
            Thread.Sleep(TimeSpan.FromMilliseconds(exposure));
            for (int i = 0; i < cameras.Length; i++)
            {
                dll.LucamFrameFormat format = settings[i].Format;
                int width = format.Width / format.SubSampleX, height = format.Height / format.SubSampleY;
                if (buffers[i].Length < width * height)
                    throw new ArgumentException("buffer smaller than the frame", "buffers");
                int n = ++taken[cameras[i]];
                int slope = cameras[i].ToInt32() % 256;
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int level = ((x + y * slope) / 8 + n) % 8 + 1;
                        buffers[i][y * width + x] = (byte)Math.Min(255f, level * settings[i].Exposure * settings[i].Gain);
                    }
            }
        }

        public static void DisableSynchronousSnapshots(int handle)
        {
            if (!syncs.Remove(handle))
                throw new ArgumentException("synchronous snapshots are not enabled on this handle", "handle");
        }
    }
}
