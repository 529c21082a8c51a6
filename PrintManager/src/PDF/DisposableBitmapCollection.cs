/*
 * Owns an array of bitmaps and disposes every non-null one when disposed or when SetImages
 * replaces the array. Dispose then sets Images to null, so repeated calls do nothing, and the
 * constructor goes through SetImages.
 */
using System;
using System.Drawing;

namespace PrintManager.PDF
{
    public class DisposableBitmapCollection : IDisposable
    {
        public DisposableBitmapCollection(Bitmap[] images)
        {
            SetImages(images);
        }

        public Bitmap[] Images { get; private set; }

        public void SetImages(Bitmap[] images)
        {
            Dispose();
            Images = images;
        }

        public void Dispose()
        {
            if (Images != null)
            {
                foreach (var image in Images)
                {
                    // A page that failed to render has no bitmap.
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
                Images = null;
            }
        }
    }
}
