// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): the status
// every engine call returns. The numbers are those of the engine stand-in, stubs/native/HwRecog.c.
namespace FaceID {
    /// <summary>
    ///     Status of a face engine call
    /// </summary>
    public enum HWFR_ErrorCode {
        /// <summary>
        ///     Success
        /// </summary>
        HW_OK = 0,

        /// <summary>
        ///     Unknown failure, engine not started, or the face was not recognised or confirmed
        /// </summary>
        HW_FAIL = 1,

        /// <summary>
        ///     Invalid image, eyes, cell or settings
        /// </summary>
        HW_INVALIDARG = 2,

        /// <summary>
        ///     The face is inclined, not clear or featureless, or too far from the cell it is added to
        /// </summary>
        HW_NOTPERMIT = 3,

        /// <summary>
        ///     Bad image: it does not contain a face
        /// </summary>
        HW_INVALID = 4
    }
}
