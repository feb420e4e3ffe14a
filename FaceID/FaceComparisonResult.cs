// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): the answer of
// a 1:N recognition.
namespace FaceID {
    /// <summary>
    ///     Comparison Result
    /// </summary>
    public class FaceComparisonResult {
        /// <summary>
        ///     Index of the FaceTemplateCell the face was recognised as
        /// </summary>
        public readonly int Owner;

        /// <summary>
        ///     Similarity to the owner's nearest template, 0 to 10000
        /// </summary>
        public readonly int Score;

        public FaceComparisonResult(int Owner, int Score) {
            this.Owner = Owner;
            this.Score = Score;
        }
    }
}
