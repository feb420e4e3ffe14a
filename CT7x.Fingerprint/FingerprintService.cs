/*
 * Runs a fingerprint reader in one of three modes and reports the outcomes through events. The
 * constructor opens the first reader found and switches to identification, which starts a single
 * background watcher thread. That thread captures in a loop, re-initializes the reader when the
 * device is lost, and passes each good capture to ResultHandler. ResultHandler acts on the current
 * mode: it identifies the finger against stored templates grouped by security level, gathers
 * samples into an enrollment template, or verifies against one template. StopScanning and Dispose
 * end the loop; Dispose then waits for the thread before freeing the reader.
 */
namespace CT7x.Fingerprint
{
    using System;
	using System.Collections.Generic;
	using OpenNETCF;
    using OpenNETCF.IoC;
    using DPUruNet;

    using PC600.Infrastructure.BusinessEntities;
    using PC600.Infrastructure.Constants;
	using PC600.Infrastructure.Services;
    using System.Threading;
    using System.IO;
    using OpenNETCF.Media;


    public class FingerprintService : DisposableBase
    {
        /// <summary>
        /// Used in place of any security level outside 1 to 5, so it maps to an error threshold of
        /// 21474.
        /// </summary>
        public const int FINGERPRINT_SECURITY_LEVEL_DEFAULT = 3;
        /// <summary>
        /// Sets how many levels HandleIdentify walks, from 5 down to 1. The storage service also
        /// uses it to size its per-level template cache.
        /// </summary>
        public const int FINGERPRINT_SECURITY_LEVELS = 5;

		/// <summary>
		/// This is the first reader of m_readers and is null when none was found. InitReader
		/// replaces it, and may do so on the watcher thread.
		/// </summary>
		private Reader m_reader = null;
		private ReaderCollection m_readers = null;
		/// <summary>
		/// The template given to BeginVerification; each capture in Verification mode is compared
		/// against it alone.
		/// </summary>
		private Fmd m_verifyFmd = null;
		/// <summary>
		/// The watcher loops run only while this is true. StopScanning clears it and nothing in
		/// this class sets it back.
		/// </summary>
		private bool IsRunning = true;
        private ReaderState m_state = ReaderState.Unknown;
        /// <summary>
        /// Non-null once a watcher has been started, and it is never reset, so at most one watcher
        /// runs per instance.
        /// </summary>
        private Thread m_watcherThread = null;
        private FingerprintStorageService m_storageService = null;
		/// <summary>
		/// Holds the FMDs captured so far for the current enrollment; the setter of CurrentState
		/// and the watcher thread both lock on it.
		/// </summary>
		private List<Fmd> m_enrollmentSet = new List<Fmd>();
        private IDataService m_dataService = null;

        /// <summary>
        /// Maps a level to a threshold by dividing Int32.MaxValue (2147483647) by a power of ten.
        /// Level 1 gives 2147483, 3 gives 21474 and 5 gives 214, so a higher level lets fewer
        /// comparisons pass as a match. Any other level, including 0, falls back to level 3.
        /// </summary>
        private int SecurityLevelToErrorThreshold(int securityLevel)
		{
			switch (securityLevel)
			{
				case 1:
                    return Int32.MaxValue / 1000;
				case 2:
                    return Int32.MaxValue / 10000;
				case 3:
                    return Int32.MaxValue / 100000;
				case 4:
                    return Int32.MaxValue / 1000000;
				case 5:
                    return Int32.MaxValue / 10000000;
				default:
                    return SecurityLevelToErrorThreshold(FINGERPRINT_SECURITY_LEVEL_DEFAULT);
			}
		}

        #region --- Events ---

        public event EventHandler EnrollmentSampleAccepted;
		public event EventHandler EnrollmentSuccess;
        public event EventHandler EnrollmentFailed;
		/// <summary>
		/// The attributed events are published through OpenNETCF.IoC under the given topic names,
		/// so subscribers can receive them by topic as well as by direct handler.
		/// </summary>
		[EventPublication("event:FingerAuthenticateSuccess")]
		public event EventHandler<GenericEventArgs<IEmployee>> IdentifyMatch;
		[EventPublication("event:FingerAuthenticateFailure")]
		public event EventHandler IdentifyFailure;
		/// <summary>
		/// Carries 100 when the capture matches the verification template and 0 otherwise,
		/// including when the capture could not be converted.
		/// </summary>
		public event EventHandler<GenericEventArgs<double>> VerifyComplete;
		[EventPublication("event:FingerCaptured")]
        public event EventHandler CaptureComplete;

        #endregion

        #region --- Properties ---

        public int MaximumEnrollmentsPerEmployee
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// The number of captures combined into one enrollment template. The constructor sets it to
        /// 4.
        /// </summary>
        public int SamplesPerEnrollment { get; set; }

		public bool ReaderAvailable { get; private set; }

		public Fmd CaptureFmd { get; private set; }

		public Fmd EnrollFmd { get; private set; }

        /// <summary>
        /// The matched position within the template collection of the level that matched, not
        /// within all templates.
        /// </summary>
        public int IdentifyMatchIndex { get; private set; }

		private int CompareThreshold { get; set; }

		/// <summary>
		/// Set by BeginVerification from the requested security level and used only in Verification
		/// mode.
		/// </summary>
		private int VerifyThreshold { get; set; }

		public bool TracingEnabled { get; set; }
        
		#endregion

        /// <summary>
        /// Initialize opens the reader and may already start the watcher before
        /// SamplesPerEnrollment is set. The watcher reads that value only in Enrollment mode, which
        /// needs a later BeginEnrollment.
        /// </summary>
        public FingerprintService(FingerprintStorageService storageService)
        {
            m_storageService = storageService;
            TracingEnabled = true;

            Initialize();

            SamplesPerEnrollment = 4;
            CompareThreshold = Int32.MaxValue;
        }

		/// <summary>
		/// Fetched lazily from the root services and kept once it is non-null; while it is null,
		/// each access asks again.
		/// </summary>
		private IDataService DataService
		{
			get
			{
				if (m_dataService == null)
				{
					m_dataService = RootWorkItem.Services.Get<IDataService>();
				}

				return m_dataService;
			}
		}

        #region --- Public Methods ---

        /// <summary>
        /// Clears any partial sample set and starts the watcher if it is not already running.
        /// </summary>
        public void BeginEnrollment()
        {
            CurrentState = ReaderState.Enrollment;
        }

        public void BeginIdentification()
        {
            CurrentState = ReaderState.Identification;
        }

        /// <summary>
        /// Verification does not start a watcher itself; captures arrive only if a watcher is
        /// already running.
        /// </summary>
        public void BeginVerification(Fmd fmd, int securityLevel)
        {
            m_verifyFmd = fmd;
            CurrentState = ReaderState.Verification;

            VerifyThreshold = SecurityLevelToErrorThreshold(securityLevel);
        }

        public int CurrentEnrollmentSampleCount
        {
            get
            {
                return m_enrollmentSet.Count;
            }
        }

        /// <summary>
        /// The setter runs its side effects before storing the new state. Identification and
        /// Enrollment start the watcher, which does nothing if one exists or no reader is open.
        /// Every other state is only logged and stored.
        /// </summary>
        public ReaderState CurrentState
        {
            get
            {
                return m_state;
            }
            private set
            {
                switch (value) 
                {
                    case ReaderState.Identification:
                        BeginWatchingForFinger();
                        break;
                    case ReaderState.Enrollment:
                        // The watcher thread adds to the set under the same lock.
                        lock (m_enrollmentSet) m_enrollmentSet.Clear();
                        BeginWatchingForFinger();
                        break;
                }
				Log("Fingerprint reader mode: " + value.ToString());
                m_state = value;
            }
        }

        #endregion
        #region --- Private Methods ---

        #region --- Dispose ---

        /// <summary>
        /// Order matters here: stop the loop and cancel the blocking capture, wait for the thread
        /// to exit, and only then dispose the reader it was using.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_reader != null)
            {
                StopScanning();
                // Let the watcher thread finish with the reader before destroying it
                if (m_watcherThread != null) m_watcherThread.Join();
                // Destroy the reader object (the watcher may have replaced or dropped it)
                m_reader?.Dispose();
            }

            if (m_readers != null)
            {
                m_readers.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Drops the current reader, finds a reader, opens it, calibrates it if needed and records
        /// whether it is ready. It throws on SDK failures, and callers catch them.
        /// </summary>
        protected void InitReader()
        {
            try
            {
                if(m_reader!=null)
                {
                    m_reader.Dispose();
                    m_reader = null;
                }
            }
            catch { }
                
            // The do-while runs once and then checks iTries-- > 0 with 20 down to 1, so it calls
            // GetReaders up to 21 times. It sleeps 500 ms after each empty result, for about 10.5
            // s before giving up.
            int iTries = 20;
            do
            {
                // Dispose the collection this one replaces, as the reader above, ignoring failures
                try { if (m_readers != null) m_readers.Dispose(); }
                catch { }
                // Create a ReaderCollection
                m_readers = ReaderCollection.GetReaders();
                if (m_readers.Count < 1)
                {
                    Thread.Sleep(500);
                }
            }
            while ((iTries-- > 0) && (m_readers.Count < 1));

            // Verify that ReaderCollection is not null
            if ((m_readers == null) || (m_readers.Count < 1))
            {
                // m_reader is null here, so the watcher sees no reader. Error does not start a
                // watcher.
                CurrentState = ReaderState.Error;
                Log("No Fingerprint Reader");
                this.ReaderAvailable = false;
                return;
            }
            else
            {
				Log("Found Fingerprint Reader");
                // Only the first reader is used when several are connected.
                m_reader = m_readers[0];
            }

            // Cooperative priority opens the reader without taking exclusive capture.
            m_reader.Open(Constants.CapturePriority.DP_PRIORITY_COOPERATIVE);
            m_reader.GetStatus();

            // The status is read again after calibrating so that the availability check below sees
            // the result of calibration.
            if (m_reader.Status.Status == Constants.ReaderStatuses.DP_STATUS_NEED_CALIBRATION)
            {
                m_reader.Calibrate();
                m_reader.GetStatus();
            }

			// Any status other than ready, after calibrating, leaves the reader marked unavailable
			// even though it is open.
			this.ReaderAvailable = (m_reader.Status.Status == Constants.ReaderStatuses.DP_STATUS_READY);
        }

        /// <summary>
        /// Called by the constructor and by the watcher thread after a lost reader or an SDK error.
        /// From the watcher, BeginIdentification does not start a second thread because
        /// m_watcherThread is already set. When no reader is found, the Error state set by
        /// InitReader is replaced by Identification, and ReaderAvailable stays false.
        /// </summary>
        public void Initialize()
        {
            CurrentState = ReaderState.Unknown;
            try
            {
                InitReader();

                BeginIdentification();
            }
            catch
            {
                CurrentState = ReaderState.Error;
                ReaderAvailable = false;
            }
        }

        /// <summary>
        /// A background thread does not keep the process alive on exit.
        /// </summary>
        public void BeginWatchingForFinger()
        {
            if (m_reader == null) return;
            if (m_watcherThread != null) return;

            m_watcherThread = new Thread(FingerWatcherThreadProc);
            m_watcherThread.IsBackground = true;
            m_watcherThread.Start();
        }

        /// <summary>
        /// Identifies a finger against the stored templates, taking the levels in turn, and fires
        /// IdentifyMatch or IdentifyFailure once per call.
        /// </summary>
        private void HandleIdentify(Fmd fmdToCheck)
        {
            // We will go through the finger templates of each security level,
            // from the highest (5) down to the lowest (1), until we get a match
            bool bMatch = false;
            // Each level's templates are compared with that level's own threshold. A finger is
            // therefore checked against strict templates first, and the first level that yields a
            // match wins.
            for (int iSecurityLevel = FINGERPRINT_SECURITY_LEVELS; iSecurityLevel > 0; iSecurityLevel--)
            {
                var templateCollection = m_storageService.GetFmdsForSecurityLevel(iSecurityLevel);

                if ((templateCollection != null) && (templateCollection.Count > 0))
                {
					int errorThreshold = SecurityLevelToErrorThreshold(iSecurityLevel);
                    // Identify uses view 0 of the captured FMD and asks for at most two
                    // candidates.
                    IdentifyResult identifyResult = Comparison.Identify(fmdToCheck, 0, templateCollection.FMDs, errorThreshold, 2);
                    // A failed comparison on one level is only logged; the loop goes on to the
                    // next lower level.
                    if (identifyResult.ResultCode != Constants.ResultCode.DP_SUCCESS)
                    {
						Log("Could not Identify");
                    }
                    else
                    {
                        int count = identifyResult.Indexes.Length;
                        if (count > 0)
                        {
                            // Indexes[0][0] is the first candidate's position in
                            // templateCollection.FMDs. That list is kept aligned with the
                            // collection's indexer, so the same index gives the stored template
                            // and its employee.
                            IdentifyMatchIndex = identifyResult.Indexes[0][0];

							int employeeID = templateCollection[IdentifyMatchIndex].EmployeeID;
							
							// Without a data service the match counts as success, but no event
							// fires.
							if (DataService == null)
							{
								bMatch = true;
								break;
							}

							Log("Match EmployeeID: " + employeeID);
							IEmployee employee = DataService.GetEmployeeByID(employeeID);
							// An unknown employee leaves bMatch false, so the break leads to
							// IdentifyFailure.
							if (employee == null)
								break;

							IdentifyMatch.Fire(this, new GenericEventArgs<IEmployee>(employee));
							
							bMatch = true;
                            break;
                        }
                    }
                }
            }

            if (!bMatch)
            {
				Log("No Match Found");
                IdentifyFailure.Fire(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on the watcher thread for good-quality captures only. The mode read here may have
        /// been changed by another thread since the capture began.
        /// </summary>
        private void ResultHandler(CaptureResult result)
		{
            switch (CurrentState)
            {
                // Determine what processing to do based on at what state we expect 
                // the reader to be in
                case ReaderState.Identification:
                    {
                        DataResult<Fmd> resultConversion = FeatureExtraction.CreateFmdFromFid(result.Data, Constants.Formats.Fmd.ANSI);
                        if (resultConversion.ResultCode != Constants.ResultCode.DP_SUCCESS)
                        {
							Log("Could not create Fmd from FID " + resultConversion.ResultCode.ToString());
							IdentifyFailure.Fire(this, EventArgs.Empty);
							return;
                        }

						HandleIdentify(resultConversion.Data);
                    }
                    break;

                case ReaderState.Enrollment:
                    {
						// create an FMD from the captured FID
                        DataResult<Fmd> resultConversion = FeatureExtraction.CreateFmdFromFid(result.Data, Constants.Formats.Fmd.ANSI);
                        if (resultConversion.ResultCode != Constants.ResultCode.DP_SUCCESS)
                        {
                            Log("Could not create Fmd from FID - enrollment " + resultConversion.ResultCode.ToString());
                            return;
                        }

                        // The lock keeps this add-and-check from interleaving with the Clear done
                        // by BeginEnrollment.
                        lock (m_enrollmentSet)
                        {
                            m_enrollmentSet.Add(resultConversion.Data);
                            // With 4 samples per enrollment, this fires after the 1st, 2nd and 3rd
                            // captures; the 4th builds the template instead.
                            if (m_enrollmentSet.Count < SamplesPerEnrollment)
                            {
                                EnrollmentSampleAccepted.Fire(this, EventArgs.Empty);
                            }

                            if (m_enrollmentSet.Count >= SamplesPerEnrollment)
                            {
								// Create an enrollment FMD
								DataResult<Fmd> resultEnrollment = Enrollment.CreateEnrollmentFmd(
                                    Constants.Formats.Fmd.ANSI, m_enrollmentSet);

                                if (resultEnrollment.ResultCode != Constants.ResultCode.DP_SUCCESS)
                                {
                                    EnrollmentFailed.Fire(this, EventArgs.Empty);
                                }
                                else
                                {
                                    EnrollFmd = resultEnrollment.Data;
                                    EnrollmentSuccess.Fire(this, EventArgs.Empty);
                                }

                                // The set is cleared whether or not the template was built, and
                                // the mode stays Enrollment, so the next capture starts a new
                                // enrollment.
                                m_enrollmentSet.Clear();
                            }
                        }
                    }
                    break;

                case ReaderState.Verification:
                    {
                        DataResult<Fmd> resultConversion = FeatureExtraction.CreateFmdFromFid(result.Data, Constants.Formats.Fmd.ANSI);
                        if (resultConversion.ResultCode != Constants.ResultCode.DP_SUCCESS)
                        {
                            Log("Could not create Fmd from FID" + resultConversion.ResultCode.ToString());
							VerifyComplete.Fire(this, new GenericEventArgs<double>(0.0));
                            return;
                        }

                        // The verification template is wrapped in a one-element list so that
                        // Identify can be used with a single candidate.
                        List<Fmd> listFmd = new List<Fmd>();
                        listFmd.Add(m_verifyFmd);

                        IdentifyResult identifyResult = DPUruNet.Comparison.Identify(resultConversion.Data, 0, listFmd, VerifyThreshold, 1);
                        if ((identifyResult.ResultCode == Constants.ResultCode.DP_SUCCESS) && (identifyResult.Indexes.Length) > 0)
                        {
							VerifyComplete.Fire(this, new GenericEventArgs<double>(100));
                        }
                        else
                        {
							VerifyComplete.Fire(this, new GenericEventArgs<double>(0));
                        }
                    }
                    break;

                default:
					Log("Nop");
                    break;
            }
        }

		private double ScaleAuthenticationScore(double score)
		{
			// We need to convert raw scores into a 0-100 scale, where 0 is failure
			// raw scores seem to range from 0-500
			if ((score >= 0) && (score < 500))
			{
				double d1 = (score >= 0) && (score < 500) ? score : 499;
				return (short)(100 - ((d1) / 5));
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// CaptureComplete fires for every successful capture, before quality is checked, so it
		/// also fires for captures that are not processed. Any exception is contained so that the
		/// watcher keeps running.
		/// </summary>
		private void HandleCapture(CaptureResult result)
		{
			try
			{
                switch (result.ResultCode)
				{
                    case Constants.ResultCode.DP_SUCCESS:
						CaptureComplete.Fire(this, EventArgs.Empty);

                        switch (result.Quality)
						{
							case Constants.CaptureQuality.DP_QUALITY_GOOD:
                                Log("Finger Detected/quality good");
								ResultHandler(result);
								break;
                            case Constants.CaptureQuality.DP_QUALITY_TIMED_OUT:
                                Log("Quality Timeout");
                                break;
                            default:
                                Log("Quality: " + result.Quality.ToString());
                                break;
						}
						break;
                    // These sleeps slow the loop while the device is unusable or busy.
                    case Constants.ResultCode.DP_INVALID_DEVICE:
                        Thread.Sleep(500);
                        break;
                    case Constants.ResultCode.DP_DEVICE_BUSY:
                        Thread.Sleep(100);
                        break;
                    default:
						break;
                }
			}
            catch (System.Exception ex)
            {
                // An exception while handling one capture is logged and the mode kept, so the
                // next finger is handled as usual.
                Log("Capture handling failed: " + ex.Message);
            }
		}

        /// <summary>
        /// Stops the finger scanner.
        /// </summary>
        public void StopScanning()
        {
            // Clearing the flag ends both watcher loops. Cancelling the capture releases the
            // watcher if it is blocked inside Capture.
            IsRunning = false;
            if (m_watcherThread != null)
            {
				try
				{
                    m_reader.CancelCapture();
				}
				catch { }
            }
        }

        /// <summary>
        /// Plays a short tone at the given frequency through OpenNETCF.Media.
        /// </summary>
        public void PlayTone(int freq)
        {
            SoundPlayer.PlayTone(new Tone() { Duration = 5, Frequency = freq });
        }

        /// <summary>
        /// Appends a line "MM-dd HH:mm:ss&lt;tab&gt;message" to a log file, opening the file on
        /// each call. Any I/O error is swallowed so that logging never throws to the caller.
        /// </summary>
        public void Log(string msg)
        {
			try
			{
				using (var sw = File.AppendText("\\Flashdisk\\fplog.txt"))
				{
					var now = DateTime.Now;
					sw.WriteLine(now.ToString("MM-dd HH:mm:ss") + "\t" + msg);
					sw.Close();
				}
			}
			catch { }
        }

		/// <summary>
		/// The outer loop re-enters the capture loop after an SDK error has been handled. Both
		/// loops stop once IsRunning is false.
		/// </summary>
		private void FingerWatcherThreadProc()
		{
            // An SDK error re-initializes the reader, as a lost device does, and the watching
            // goes on.
            while (IsRunning)
            try
            {
                // Each pass captures once with a 250 ms timeout, and most passes end in a timeout
                // while no finger is present.
                while (IsRunning)
                {
                    // No reader was found when re-initializing: look again, and identify once one
                    // is back.
                    if (m_reader == null)
                    {
                        // Initialize retries the full reader search, about 10.5 s per attempt,
                        // until a reader appears or scanning stops.
                        Initialize();
                        continue;
                    }

                    // Capture synchronously
                    CaptureResult captureResult = m_reader.Capture(
                        Constants.Formats.Fid.ANSI, // format/type of Fid
                        Constants.CaptureProcessing.DP_IMG_PROC_DEFAULT, // do we want any processing on the image
                        250, // timeout value
                        m_reader.Capabilities.Resolutions[0]); // capture at the highest possible resolution

                    // If the monitor thread is not running any longer
                    // just return without updating anything.
                    if (IsRunning)
                    {
                        // if the capture succeeded but no finger was on the scanner, just keep looping
                        if (!(captureResult.ResultCode == Constants.ResultCode.DP_SUCCESS 
                            && (captureResult.Quality == Constants.CaptureQuality.DP_QUALITY_TIMED_OUT)))
						{
                            // Control reaches here for any result other than a successful capture
                            // with no finger present.
                            Log("capture returns: " + captureResult.ResultCode);

                            // if the device is no longer valid, re-initialize the reader
                            if (captureResult.ResultCode == Constants.ResultCode.DP_INVALID_DEVICE)
                            {
                                // A lost device is handled here before HandleCapture, so its sleep
                                // for an invalid device is not reached from this path.
                                Log("Re-initializing reader");
								try
								{
									// InitReader replaces m_reader, and the loop carries on with
									// the new reader, or looks again when none was found.
									InitReader();
									continue;
								}
								catch
								{
									// A failed re-initialization waits one second and tries
									// capturing again. If InitReader disposed the reader first,
									// the next pass finds m_reader null and runs Initialize.
									Thread.Sleep(1000);
									continue;
								}
                            }

							// The status is checked after each handled capture, so a reader that
							// drifts out of calibration is recalibrated before the next capture.
							HandleCapture(captureResult);

                            m_reader.GetStatus();

                            if (m_reader.Status.Status == Constants.ReaderStatuses.DP_STATUS_NEED_CALIBRATION)
                            {
                                Log("Re-Calibrating");
                                m_reader.Calibrate();
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch (SDKException)
            {
                // An SDK error ends the inner loop. Initialize reopens the reader, and the outer
                // loop then resumes capturing.
                Log("Re-initializing reader after an SDK error");
                if (IsRunning) Initialize();
            }
		}
        #endregion
    }

    #region --- NMI Enums ---

    /// <summary>
    /// The watcher processes captures only in Identification, Enrollment and Verification; in
    /// Unknown and Error, ResultHandler logs "Nop" and drops them.
    /// </summary>
    public enum ReaderState
    {
        Unknown,
        Error,
        Identification,
        Verification,
        Enrollment
    }

    #endregion
}
