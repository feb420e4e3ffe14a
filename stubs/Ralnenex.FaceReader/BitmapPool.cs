// Stand-in for Ralnenex.FaceReader's bitmap pool (the camera library of the face reader, not
// served by any package registry): frame bitmaps are reused by size instead of being made anew
// for every camera frame.
using System.Collections.Generic;
using System.Drawing;

namespace Ralnenex.FaceReader
{
    public class BitmapPool
    {
        /// <summary>Bitmaps of one size kept for reuse; more than this are disposed when freed.</summary>
        private const int MaxFreePerSize = 4;

        private static readonly BitmapPool s_instance = new BitmapPool();

        private readonly Dictionary<Size, Stack<Bitmap>> m_free = new Dictionary<Size, Stack<Bitmap>>();

        public static BitmapPool Instance
        {
            get { return s_instance; }
        }

        /// <summary>A bitmap of the given size, reused when one was freed; give it back with Free.</summary>
        public Bitmap Get(int width, int height)
        {
            lock (m_free)
            {
                Stack<Bitmap> free;
                if (m_free.TryGetValue(new Size(width, height), out free) && free.Count > 0)
                {
                    return free.Pop();
                }
            }
            return new Bitmap(width, height);
        }

        /// <summary>Returns a bitmap to the pool; the caller must no longer use it.</summary>
        public void Free(Bitmap bitmap)
        {
            lock (m_free)
            {
                Stack<Bitmap> free;
                if (!m_free.TryGetValue(bitmap.Size, out free))
                {
                    free = new Stack<Bitmap>();
                    m_free.Add(bitmap.Size, free);
                }
                if (free.Count < MaxFreePerSize)
                {
                    free.Push(bitmap);
                    return;
                }
            }
            bitmap.Dispose();
        }
    }
}
