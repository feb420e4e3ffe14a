// Companion type of FaceVerify (the wrapper of the native face engine HwRecog.dll): one person's
// face templates in a native buffer the engine reads and fills. It has only blittable fields, so
// arrays of cells can be pinned and handed to the engine; the layout is shared with
// stubs/native/HwRecog.c.
using System;
using System.Runtime.InteropServices;

namespace FaceID {
    /// <summary>
    ///     Face Template Cell to Verify or Recognize
    ///     <para>
    ///         The buffer holds FaceNumber templates. A cell to enroll into starts empty:
    ///         new FaceTemplateCell(index, 0, new byte[verify.MaxTemplateBufferSize]).
    ///         A stored cell is rebuilt from its Template bytes and FaceNumber.
    ///     </para>
    ///     <para>
    ///         Copies of a cell share its buffer, so only one of them is disposed.
    ///     </para>
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FaceTemplateCell : IDisposable {
        private int index;
        private int faceNumber;
        private int bufferSize;
        private IntPtr buffer;

        /// <param name="Index">Owner reported when a face is recognised as this cell</param>
        /// <param name="FaceNumber">Templates held in Template</param>
        /// <param name="Template">Template buffer, copied to native memory</param>
        public FaceTemplateCell(int Index, int FaceNumber, byte[] Template) {
            index = Index;
            faceNumber = FaceNumber;
            bufferSize = Template == null ? 0 : Template.Length;
            buffer = IntPtr.Zero;
            if (bufferSize > 0) {
                buffer = Marshal.AllocHGlobal(bufferSize);
                Marshal.Copy(Template, 0, buffer, bufferSize);
            }
        }

        /// <summary>
        ///     Templates held
        /// </summary>
        public int FaceNumber {
            get { return faceNumber; }
        }

        /// <summary>
        ///     Copy of the template buffer, to store and rebuild the cell from
        /// </summary>
        public byte[] Template {
            get {
                byte[] bytes = new byte[bufferSize];
                if (bufferSize > 0)
                    Marshal.Copy(buffer, bytes, 0, bufferSize);
                return bytes;
            }
        }

        /// <summary>
        ///     Frees the native buffer.
        /// </summary>
        public void Dispose() {
            if (buffer != IntPtr.Zero) {
                Marshal.FreeHGlobal(buffer);
                buffer = IntPtr.Zero;
                bufferSize = 0;
                faceNumber = 0;
            }
        }
    }
}
