// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): the error
// thrown when the engine cannot be started.
using System;

namespace FaceID {
    /// <summary>
    ///     Face engine failure
    /// </summary>
    public class FaceException : Exception {
        /// <summary>
        ///     Engine status (HWFR_ErrorCode) plus 1000
        /// </summary>
        public readonly int Code;

        public FaceException(int Code, string Message) : base(Message) {
            this.Code = Code;
        }
    }
}
