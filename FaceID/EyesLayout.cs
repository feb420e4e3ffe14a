// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): the eyes the
// engine detected, which place the face for its templates. The layout is shared with
// stubs/native/HwRecog.c.
using System.Runtime.InteropServices;

namespace FaceID {
    /// <summary>
    ///     Eyes Coordinates and Scores, in pixels of the greyscale image (left is the image's left)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EyesLayout {
        public int LeftX;
        public int LeftY;
        public int RightX;
        public int RightY;

        /// <summary>
        ///     Eye darkness against its surroundings, 0 to 10000
        /// </summary>
        public int LeftScore;
        public int RightScore;
    }
}
