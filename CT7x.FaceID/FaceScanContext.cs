/*
 * Tracks face-scan mode and two time gates that decide whether face detection and identification
 * may run. UpdateStatus switches mode when it changes and passes scan results to
 * ModeScanning_OnScanStatus only in Scanning mode. An identification starts a 5000 ms identify
 * block. More than 20 not-found results within a sliding 12000 ms window set FaceNotIdentified and
 * start a 3000 ms detect block. Both results also set a wait flag that keeps both gates false
 * until a switch to Disabled clears it.
 */
using System;
using System.Collections.Generic;
using FaceID;

namespace CT7x.FaceID
{
    public enum FaceIDMode { Disabled, DetectFace, Scanning, Enroll }
    /// <summary>
    /// The last two names alias EnrollAdvance and EnrollDone, so they share those numeric values.
    /// </summary>
    public enum FaceStatus { FaceNotFound, FaceNotFoundTimeout, FaceDetected, FaceOK, MoveCloser, MoveBack, Featureless, ViolentChange, LittleChange, EnrollAdvance, EnrollDone, EnrollStartSufficient = EnrollAdvance, EnrollNextSufficient = EnrollDone }

    class FaceScanContext
    {
        public enum ScanStatus
        {
            Unknown,
            FaceIdentified,
            FaceNotFound
        }

        const int FaceNoIdentifyTimeoutMs = 12000;
        const int FaceNoIdentifyScans = 20;
        const int FaceNoIdentifyFaceDetectWaitingPeriod = 3000;
        const int FaceIdentifyTimeout = 5000;

        private FaceIDMode mMode;

        /// <summary>
        /// Tick times of recent not-found results, oldest first.
        /// </summary>
        private List<Int32> mUnableIdentifyList;
        private Int32? mFailedToIdentifyAsserted;
        private Int32? mIdentifyTicks;
        /// <summary>
        /// Set by an identification or by too many misses; both gates return false until
        /// NewMode(Disabled) clears it.
        /// </summary>
        private bool m_bWaitForDisabled;

        public bool RecognitionAllowed { get; private set; }

        public bool FaceNotIdentified { get; set; }

        public bool DetectFaceAllowed
        {
            get
            {
                if (m_bWaitForDisabled)
                    return false;

                // Tick differences are taken with int subtraction, which in the default unchecked
                // context still gives the right elapsed time across a TickCount wrap.
                if (mFailedToIdentifyAsserted.HasValue)
                    if ((Environment.TickCount - mFailedToIdentifyAsserted.Value) < FaceNoIdentifyFaceDetectWaitingPeriod)
                        return false;

                // A read after the period clears the block. For example, if the block started at
                // tick 10000, a read at 12500 gives false and a read at 13000 gives true.
                mFailedToIdentifyAsserted = null;
                return true;
            }
            private set
            {
                // The assigned value is ignored; any assignment starts the 3000 ms block.
                mFailedToIdentifyAsserted = Environment.TickCount;
            }
        }

        public bool FaceIdentifyAllowed
        {
            get
            {
                if (m_bWaitForDisabled)
                    return false;

                if (mIdentifyTicks.HasValue)
                {
                    int nTicks = Environment.TickCount;

                    if ((nTicks - mIdentifyTicks.Value) < FaceIdentifyTimeout)
                        return false;
                }
                mIdentifyTicks = null;
                return true;
            }
            private set
            {
                // Any assignment, even of false, starts the 5000 ms identify block.
                mIdentifyTicks = Environment.TickCount;
            }
        }

        public FaceScanContext()
        {
            mMode = FaceIDMode.Disabled;
            RecognitionAllowed = true;
            mUnableIdentifyList = new List<int>();
            mFailedToIdentifyAsserted = null;
            m_bWaitForDisabled = false;
        }

        protected void NewMode(FaceIDMode newMode)
        {
            mMode = newMode;

            switch (mMode)
            {
                // Only Disabled resets state: it clears the miss window, the not-identified flag
                // and the wait flag, which lifts both gates apart from any block still running.
                case FaceIDMode.Disabled:
                    mUnableIdentifyList = new List<int>();
                    FaceNotIdentified = false;
                    m_bWaitForDisabled = false;
                    break;
            }
        }

        private void ModeScanning_OnScanStatus(ScanStatus status)
        {
            int nNow = Environment.TickCount;
            int nRemove = -1;
            switch (status)
            {
                case ScanStatus.FaceIdentified:
                    FaceIdentifyAllowed = false;
                    m_bWaitForDisabled = true;
                    break;

                case ScanStatus.FaceNotFound:
                    mUnableIdentifyList.Add(Environment.TickCount);

                    // Finds the last entry that is at least 12000 ms old, and the RemoveRange
                    // below drops it and everything before it. For example, with entries [0, 5000,
                    // 13000] at now 13000, only index 0 is removed.
                    for (int i = 0; i < mUnableIdentifyList.Count; i++)
                    {
                        if ((nNow - mUnableIdentifyList[i]) >= FaceNoIdentifyTimeoutMs)
                            nRemove = i;
                    }

                    if (nRemove >= 0)
                        mUnableIdentifyList.RemoveRange(0, nRemove + 1);

                    // The count must exceed 20, so the 21st miss within the window triggers this.
                    if (mUnableIdentifyList.Count > FaceNoIdentifyScans)
                    {
                        FaceNotIdentified = true;
                        m_bWaitForDisabled = true;
                        DetectFaceAllowed = false;
                    }
                    break;
            }
        }

        public void UpdateStatus(FaceIDMode mode, ScanStatus status)
        {

            // The mode change is handled first, so a status that comes with a switch to Disabled
            // is seen after the reset.
            if (mode != mMode)
                NewMode(mode);

            switch (mode)
            {
                case FaceIDMode.Scanning:
                    ModeScanning_OnScanStatus(status);
                    break;
            }

        }
    }
}
