// Stand-in for the fingerprint reader SDK's constants (DPUruNet.Constants, not served by any
// package registry): the result, status, quality and format codes the terminal uses, plus the few
// the stand-in reports itself (a failed read, a canceled capture, no finger, a bad enrollment set).
namespace DPUruNet
{
    public class Constants
    {
        public enum ResultCode
        {
            DP_SUCCESS,
            DP_FAILURE,
            DP_INVALID_PARAMETER,
            DP_DEVICE_BUSY,
            DP_INVALID_DEVICE,
            DP_TOO_SMALL_AREA,
            DP_ENROLLMENT_INVALID_SET
        }

        public enum CapturePriority
        {
            DP_PRIORITY_COOPERATIVE
        }

        public enum ReaderStatuses
        {
            DP_STATUS_READY,
            DP_STATUS_NEED_CALIBRATION,
            DP_STATUS_FAILURE
        }

        public enum CaptureProcessing
        {
            DP_IMG_PROC_DEFAULT
        }

        public enum CaptureQuality
        {
            DP_QUALITY_GOOD,
            DP_QUALITY_TIMED_OUT,
            DP_QUALITY_CANCELED,
            DP_QUALITY_NO_FINGER
        }

        public static class Formats
        {
            public enum Fid
            {
                ANSI
            }

            public enum Fmd
            {
                ANSI
            }
        }
    }
}
