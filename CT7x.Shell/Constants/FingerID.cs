namespace CT7x.Shell.Constants
{
    /// <summary>
    /// The ten fingers as the fingerprint screens number them: 0..4 are the left hand from the
    /// little finger to the thumb and 5..9 the right hand from the thumb to the little finger, so
    /// the same finger on the other hand is 9 - value. Unknown lies outside 0..9.
    /// </summary>
    public enum FingerID
    {
        [DescriptionAttr("Unknown")]
        Unknown = -1,
        [DescriptionAttr("Left Little")]
        LeftLittle = 0,
        [DescriptionAttr("Left Ring")]
        LeftRing = 1,
        [DescriptionAttr("Left Middle")]
        LeftMiddle = 2,
        [DescriptionAttr("Left Index")]
        LeftIndex = 3,
        [DescriptionAttr("Left Thumb")]
        LeftThumb = 4,
        [DescriptionAttr("Right Thumb")]
        RightThumb = 5,
        [DescriptionAttr("Right Index")]
        RightIndex = 6,
        [DescriptionAttr("Right Middle")]
        RightMiddle = 7,
        [DescriptionAttr("Right Ring")]
        RightRing = 8,
        [DescriptionAttr("Right Little")]
        RightLittle = 9
    }
}
