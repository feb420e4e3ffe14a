using System;

using System.Runtime.InteropServices;

using NETLogger;

namespace FaceID {
    /// <example>
    ///     // This example shows how to use FaceVerify to insert and Recognize templates.
    /// 
    ///     using System;
    ///     using System.Text;
    ///     using FaceID;
    /// 
    ///     public class Example {
    ///         public static void Main(string[] args) {
    ///             // Instance FaceVerify.
    ///             FaceVerify verify = new FaceVerify(3);
    /// 
    ///             FaceLayout face;
    ///             EyesLayout eyes;
    ///             FaceTemplateCell cell;
    ///             byte[,] grayimg;
    ///             // Input your gray image data and convert your image to grayscale byte array.
    /// 
    /// 
    ///             // Detect face.
    ///             HWFR_ErrorCode err = verify.Detect(grayimg, true, out face, out eyes);
    /// 
    ///             if (err == HWFR_ErrorCode.HW_OK) {
    ///                 // Add her to template.
    ///                 verify.AddTemplate(grayimg, eyes, ref cell);
    ///                 // Or you can easily use verify.AddTemplate(grayimg, ref cell);
    ///             }
    ///         }
    ///     }
    /// </example>
    public class FaceVerify : IDisposable {
        #region Constants

        /// <summary>
        ///     Version
        /// </summary>
        public const string Version = "V1.0.0.1 Build 20140530";

        /// <summary>
        ///     Company
        /// </summary>
        public const string Company = "Alrotix Technology Co., Ltd. Beijing Quamerio";

        /// <summary>
        ///     Author
        /// </summary>
        public const string Author = "Jordan Sample";

        #endregion

        #region Variables

        /// <summary>
        /// Guards HWFR_Release so one instance calls it at most once, whether it is disposed
        /// explicitly, finalized, or both. It stays true until Initialize has succeeded, so an
        /// instance whose constructor threw never calls it.
        /// </summary>
        private bool disposed = true;

        #region SDK and Parameters

        /// <summary>
        ///     Maximum Reference Photos Allowed
        /// </summary>
        public readonly int MaxPhotoNumber;

        /// <summary>
        ///     Required Buffer Size
        /// </summary>
        public readonly int MaxTemplateBufferSize;

        /// <summary>
        ///     Maximum Enroll Threshold
        /// </summary>
        public readonly int MaxEnrollThreshold;

        #endregion

        #region SDK I/O

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_Init();

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_Release();

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_DetectFaceAndEye(
            [MarshalAs(UnmanagedType.SysInt)] IntPtr ImageArray, int ImageWidth, int ImageHeight,
            int isStrict, ref FaceLayout Face, ref EyesLayout Eyes);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_SetMaxTempletFeatureNumber(int Number);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_GetFeatureBufferSize(int Number,
                                                                       out int TemplateBufferSize);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_SetEnrollThreshold(int Threshold);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_AddTempletFeature(
            [MarshalAs(UnmanagedType.SysInt)] IntPtr ImageArray, int ImageWidth, int ImageHeight,
            ref EyesLayout Eyes, ref FaceTemplateCell Cell);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_RecognizeFace(
            [MarshalAs(UnmanagedType.SysInt)] IntPtr ImageArray, int ImageWidth,
            int ImageHeight,
            ref EyesLayout Eyes, [MarshalAs(UnmanagedType.SysInt)] IntPtr Templates, int Size, out int Owner,
            out int Score);

        [DllImport("HwRecog.dll")]
        private static extern HWFR_ErrorCode HWFR_VerifyFaceByID(
            [MarshalAs(UnmanagedType.SysInt)] IntPtr ImageArray, int ImageWidth,
            int ImageHeight,
            ref EyesLayout Eyes, [MarshalAs(UnmanagedType.SysInt)] IntPtr Templates, int Size, int Owner);

        #endregion

        #endregion

        #region Constructors + Initalization

        /// <summary>
        ///     Constructor with variable selection
        /// </summary>
        /// <param name="PhotoNumber">Maximum reference photos allowed</param>
        /// <param name="EnrollThreshold">Maximum Enroll Threshold</param>
        /// <example>
        ///     // You should notice that PhotoNumber and EnrollThreshold are global variables if you instance FaceVerify.
        ///     FaceVerify verify = new FaceVerify(2, 2000);
        /// </example>
        public FaceVerify(int PhotoNumber, int EnrollThreshold) {
            // Initialize runs first, so if it throws, none of the readonly fields are assigned.
            MaxTemplateBufferSize = Initialize(PhotoNumber, EnrollThreshold);
            disposed = false;
            MaxPhotoNumber = PhotoNumber;
            MaxEnrollThreshold = EnrollThreshold;
        }
        /// <summary>
        ///     Constructor with variable selection
        /// </summary>
        /// <param name="PhotoNumber">Maximum reference photos allowed</param>
        /// <example>
        ///     // If you want to get a higher recognition rate, you could set PhotoNumber to 2.
        ///     
        ///     FaceVerify verify = new FaceVerify(2);
        /// </example>
        public FaceVerify(int PhotoNumber) {
            // Uses the same enroll threshold of 2000 as the parameterless constructor.
            MaxTemplateBufferSize = Initialize(PhotoNumber, 2000);
            disposed = false;
            MaxPhotoNumber = PhotoNumber;
            MaxEnrollThreshold = 2000;
        }

        /// <summary>
        ///     Constructor for default variables: 18 photos and 2000 enroll threshold.
        /// </summary>
        /// <example>
        ///     FaceVerify verify = new FaceVerify();
        /// </example>
        public FaceVerify() {
            // Defaults are 18 reference photos and an enroll threshold of 2000.
            MaxTemplateBufferSize = Initialize(18, 2000);
            disposed = false;
            MaxPhotoNumber = 18;
            MaxEnrollThreshold = 2000;
        }


        /// <summary>
        /// Starts the native engine, applies the template count and enroll threshold, and returns
        /// the template buffer size for PhotoNumber templates. The native calls take no instance
        /// handle, so nothing here ties these settings to one FaceVerify. A thrown FaceException
        /// carries the SDK status plus 1000 as its code, so subtracting 1000 gives back the status.
        /// </summary>
        private static int Initialize(int PhotoNumber, int EnrollThreshold) {
            if (HWFR_Init() != HWFR_ErrorCode.HW_OK)
                throw new FaceException(Convert.ToInt32(HWFR_ErrorCode.HW_FAIL) + 1000,
                    "Brilator Face Recognition SDK Initialization Failed!");

            // Both settings must succeed; the || stops at the first failure, so the threshold is
            // not applied when the template count is rejected.
            if (HWFR_SetMaxTempletFeatureNumber(PhotoNumber) != HWFR_ErrorCode.HW_OK
                || HWFR_SetEnrollThreshold(EnrollThreshold) != HWFR_ErrorCode.HW_OK) {

                // Init has already succeeded here, so it is paired with a Release before the
                // exception leaves the constructor.
                HWFR_Release();
                throw new FaceException(Convert.ToInt32(HWFR_ErrorCode.HW_INVALIDARG) + 1000,
                    "Brilator Face Recognition SDK Invalid Arguments!");
            }

            int result;
            HWFR_GetFeatureBufferSize(PhotoNumber, out result);
            return result;
        }

        #endregion

        #region IDisposable

        /// <summary>
        ///     Release all resources used by this FaceVerify instance.
        /// </summary>
        public void Dispose() {
            // After an explicit Dispose the finalizer is suppressed, so Release is not reached a
            // second time from the finalizer thread.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the FaceVerify and optionally releases the managed resources.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                // Release runs whether or not disposing is true, because it frees native state
                // rather than managed objects.
                HWFR_Release();
                disposed = true;
            }
        }
        /// <summary>
        ///     Release all resources used by this FaceVerify instance.
        /// </summary>
        ~FaceVerify() {
            // The finalizer shares the Dispose path, so the disposed flag still prevents a
            // repeated Release.
            Dispose(false);
        }
        #endregion

        #region Recognizer

        /// <summary>
        ///     Detect a face from a greyscale image
        ///     <para>It is only for Recognizer functions</para>
        /// </summary>
        /// <param name="ImageArray">Two-dimensional Array of greyscale image (not encoded by BASE64)</param>
        /// <param name="isEnroll">Bool value to detect face</param>
        /// <param name="Face">Output: Face Coordinates and Scores</param>
        /// <param name="Eyes">Output: Eyes Coordinates and Scores</param>
        /// <returns>
        ///     HW_OK: Successfully Detected Face<br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc<br />
        ///     HW_INVALID: Bad Image. The image may not contain a face<br />
        ///     HW_INVALIDARG: Invalid Image Arguments. Maybe invalid image array, width or height<br />
        ///     HW_FAIL: Unknown Failure
        /// </returns>
        public HWFR_ErrorCode Detect(byte[,] ImageArray, bool isEnroll, out FaceLayout Face, out EyesLayout Eyes) {
            // Both structs are assigned before the call because they are passed by ref, and out
            // parameters must be set on every path.
            Face = new FaceLayout();
            Eyes = new EyesLayout();

            // The array is pinned so the garbage collector cannot move it while native code reads
            // from its address. A byte[,] is stored row after row, so the native side sees one
            // contiguous buffer.
            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            // GetLength(1) is the number of columns (width) and GetLength(0) the number of rows
            // (height). A 480 by 640 array gives width 640 and height 480. isEnroll becomes the
            // native isStrict flag, 1 or 0.
            HWFR_ErrorCode Status = HWFR_DetectFaceAndEye(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0), isEnroll ? 1 : 0, ref Face, ref Eyes);
           
            // The pin is released only after the native call has returned, because the address is
            // valid only while the handle is held.
            PinnedImageArray.Free();
            return Status;
        }
        /// <summary>
        ///     Add a Face Template to Faces(default)
        ///     <para>It is only for Recognizer functions</para>
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Eyes">Eyes Coordinates</param>
        /// <param name="Cell">Face Template Cell to Verify or Recognize</param>
        /// <returns>
        ///     HW_OK: Successfully Detected Face<br />
        ///     HW_INVALIDARG: Invalid Image Array<br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc<br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode AddTemplate(byte[,] ImageArray, EyesLayout Eyes, ref FaceTemplateCell Cell) {
            // Eyes is a by-value copy, so anything the native call writes into it does not reach
            // the caller. Cell is passed by ref, so the native call fills the caller's template.
            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            HWFR_ErrorCode Status = HWFR_AddTempletFeature(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                                           ref Eyes, ref Cell);

            PinnedImageArray.Free();
            return Status;
        }
        /// <summary>
        ///     Add a Face Template to Faces(Compress)
        ///     <para>It is only for Recognizer functions</para>
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Cell">Face Template Cell to Verify or Recognize</param>
        /// <returns>
        ///     HW_OK: Successfully Detected Face<br />
        ///     HW_INVALIDARG: Invalid Image Array<br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc<br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode AddTemplate(byte[,] ImageArray, ref FaceTemplateCell Cell) {
            // Face is filled by detection but never used afterwards; only Eyes feeds the template
            // call.
            FaceLayout Face = new FaceLayout();
            EyesLayout Eyes = new EyesLayout();

            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            // Detection here passes isStrict = 1, the same as Detect with isEnroll true. The
            // Recognize and Confirm overloads that detect for themselves pass 0.
            HWFR_ErrorCode Status = HWFR_DetectFaceAndEye(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0), 1, ref Face, ref Eyes);

            // A template is added only for a detected face. Otherwise the detection status is
            // returned unchanged and Cell is left untouched.
            if (Status == HWFR_ErrorCode.HW_OK) {
                // The image stays pinned across both native calls, so one pin serves detection and
                // template extraction.
                Status = HWFR_AddTempletFeature(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                                ref Eyes, ref Cell);
            }

            PinnedImageArray.Free();
            return Status;
        }       
        /// <summary>
        ///     Recognize a face from the face templates
        ///     <para>It is only for Recognizer function</para>
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Eyes">Eyes Coordinates</param>
        /// <param name="Items">All known face cells</param>
        /// <param name="Answer">
        ///     Output: Comparison Result
        ///     <br />
        ///     Null: Unknown Failure
        /// </param>
        /// <returns>
        ///     HW_OK: Successfully Detected Face
        /// <br />
        ///     HW_INVALIDARG: Invalid Image Array
        /// <br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc
        /// <br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode Recognize(byte[,] ImageArray, EyesLayout Eyes,
                                        FaceTemplateCell[] Items, out FaceComparisonResult Answer) {
            // Answer stays null unless the native call returns HW_OK, so callers must check the
            // status before reading Answer.
            Answer = null;

            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            // The template array is pinned as well, because the native side reads Items.Length
            // cells starting at this address.
            GCHandle PinnedFaceCellArray = GCHandle.Alloc(Items, GCHandleType.Pinned);
            IntPtr FaceCellArrayAddress = PinnedFaceCellArray.AddrOfPinnedObject();

            int WhoIsHe = 0, Confidence = 0;
            // WhoIsHe and Confidence are filled by the native call; they become the owner and
            // score of the result.
            HWFR_ErrorCode Status = HWFR_RecognizeFace(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                                       ref Eyes, FaceCellArrayAddress, Items.Length,
                                                       out WhoIsHe, out Confidence);

            // The template pin can be released as soon as the search returns, since the result is
            // already held in local integers.
            PinnedFaceCellArray.Free();

            if (Status == HWFR_ErrorCode.HW_OK)
                Answer = new FaceComparisonResult(WhoIsHe, Confidence);

            PinnedImageArray.Free();

            return Status;
        }
        /// <summary>
        ///     Recognize a face from the face templates
        ///     <para>It is only for Recognizer function</para>
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Items">All known face cells</param>
        /// <param name="Answer">
        ///     Output: Comparison Result
        ///     <br />
        ///     Null: Unknown Failure
        /// </param>
        /// <returns>
        ///     HW_OK: Successfully Detected Face
        /// <br />
        ///     HW_INVALIDARG: Invalid Image Array
        /// <br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc
        /// <br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode Recognize(byte[,] ImageArray, FaceTemplateCell[] Items,
                                        out FaceComparisonResult Answer) {
            Answer = null;

            FaceLayout Face = new FaceLayout();
            EyesLayout Eyes = new EyesLayout();

            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();
            
            // Detection runs with isStrict = 0 before matching. Only the eyes it finds are used
            // for the search.
            HWFR_ErrorCode Status = HWFR_DetectFaceAndEye(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0), 0, ref Face, ref Eyes);
            // The templates are pinned and searched only after a successful detection. A failed
            // detection returns its own status, and Answer remains null.
            if (Status == HWFR_ErrorCode.HW_OK) {
                int WhoIsHe, Confidence;
                GCHandle PinnedFaceCellArray = GCHandle.Alloc(Items, GCHandleType.Pinned);
                IntPtr FaceCellArrayAddress = PinnedFaceCellArray.AddrOfPinnedObject();

                Status = HWFR_RecognizeFace(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                            ref Eyes, FaceCellArrayAddress, Items.Length, out WhoIsHe, out Confidence);

                PinnedFaceCellArray.Free();

                if (Status == HWFR_ErrorCode.HW_OK)
                    Answer = new FaceComparisonResult(WhoIsHe, Confidence);
            }

            PinnedImageArray.Free();
            return Status;
        }
        /// <summary>
        ///     Confirm the owner's face from a greyscale image
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Eyes">Eyes Coordinates</param>
        /// <param name="Items">All related cells</param>
        /// <param name="Owner">Who should be confirmed in Items (-1 <= Owner <= Items.Length)</param>
        /// <returns>
        ///     HW_OK: Successfully Verified Face
        /// <br />
        ///     HW_INVALIDARG: Invalid Image Array
        /// <br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc
        /// <br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode Confirm(byte[,] ImageArray, EyesLayout Eyes, FaceTemplateCell[] Items, int Owner) {
            // The image and the templates stay pinned for the whole native call. Both are released
            // once it returns.
            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            GCHandle PinnedFaceCellArray = GCHandle.Alloc(Items, GCHandleType.Pinned);
            IntPtr FaceCellArrayAddress = PinnedFaceCellArray.AddrOfPinnedObject();

            // Items.Length is passed as the template count. Owner is handed to the native verifier
            // as given, without a range check here.
            HWFR_ErrorCode Status = HWFR_VerifyFaceByID(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                                        ref Eyes, FaceCellArrayAddress, Items.Length, Owner);

            PinnedFaceCellArray.Free();
            PinnedImageArray.Free();
            return Status;
        }
        /// <summary>
        ///     Confirm the owner's face from a greyscale image
        /// </summary>
        /// <param name="ImageArray">greyscale image Array (not encoded by BASE64)</param>
        /// <param name="Items">All related cells</param>
        /// <param name="Owner">Who should be confirmed in Items (-1 <= Owner <= Items.Length)</param>
        /// <returns>
        ///     HW_OK: Successfully Verified Face
        /// <br />
        ///     HW_INVALIDARG: Invalid Image Array
        /// <br />
        ///     HW_NOTPERMIT: Gabo not passed. The face must be inclined, not clear, etc
        /// <br />
        ///     HW_INVALID: Invalid Arguments or just simply invalid
        /// </returns>
        public HWFR_ErrorCode Confirm(byte[,] ImageArray, FaceTemplateCell[] Items, int Owner) {
            FaceLayout Face = new FaceLayout();
            EyesLayout Eyes = new EyesLayout();

            GCHandle PinnedImageArray = GCHandle.Alloc(ImageArray, GCHandleType.Pinned);
            IntPtr ImageArrayAddress = PinnedImageArray.AddrOfPinnedObject();

            // Detection runs with isStrict = 0, as in the Recognize overload that detects the face
            // itself.
            HWFR_ErrorCode Status = HWFR_DetectFaceAndEye(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0), 0, ref Face, ref Eyes);
            if (Status == HWFR_ErrorCode.HW_OK) {
                // The templates are pinned only when a face was found, so a failed detection
                // returns without a verify call.
                GCHandle PinnedFaceCellArray = GCHandle.Alloc(Items, GCHandleType.Pinned);
                IntPtr FaceCellArrayAddress = PinnedFaceCellArray.AddrOfPinnedObject();

                Status = HWFR_VerifyFaceByID(ImageArrayAddress, ImageArray.GetLength(1), ImageArray.GetLength(0),
                                             ref Eyes, FaceCellArrayAddress, Items.Length, Owner);

                PinnedFaceCellArray.Free();
            }

            PinnedImageArray.Free();

            return Status;
        }
        #endregion
    }
}
