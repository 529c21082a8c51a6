/*
 * Returns a grayscale copy of a bitmap by redrawing it through a GDI+ color matrix, leaving the
 * source unchanged; the caller must dispose the copy.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace PrintManager.PDF
{
	public static class BitmapExtensions {
		public static Bitmap GetGrayscaleVersion(this Bitmap bitmap) {
			Bitmap grayscaleBitmap = new Bitmap(bitmap.Width, bitmap.Height);
			Graphics g = Graphics.FromImage(grayscaleBitmap);
			// Each output channel becomes 0.30R + 0.59G + 0.11B, so pure red 255 gives about 77 in
			// all three; alpha passes through unchanged.
			ColorMatrix grayscaleMatrix = new ColorMatrix(new float[][]
				{
					new float[] { 0.30f, 0.30f, 0.30f, 0, 0 },
					new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
					new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
					new float[] { 0, 0, 0, 1, 0 },
					new float[] { 0, 0, 0, 0, 1 }
				});

			ImageAttributes attributes = new ImageAttributes();

			attributes.SetColorMatrix(grayscaleMatrix);

			g.DrawImage(
				bitmap,
				new Rectangle(0, 0, bitmap.Width, bitmap.Height),
				0,
				0,
				bitmap.Width,
				bitmap.Height,
				GraphicsUnit.Pixel,
				attributes);

			g.Dispose();
			attributes.Dispose();

			return grayscaleBitmap;
		}
	}
}
