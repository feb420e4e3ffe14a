// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): the face the
// engine detected. The layout is shared with stubs/native/HwRecog.c.
using System.Runtime.InteropServices;

namespace FaceID {
    /// <summary>
    ///     Face Coordinates and Scores, in pixels of the greyscale image
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FaceLayout {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        /// <summary>
        ///     Face clarity, 0 to 10000
        /// </summary>
        public int Score;
    }
}
