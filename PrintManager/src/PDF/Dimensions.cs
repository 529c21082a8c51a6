/*
 * Holds a page size in two doubles and derives its orientation, where only a width greater than
 * the height counts as landscape. ScaleToFit and ScaledCopy make resized copies for thumbnails.
 */
namespace PrintManager.PDF
{
    public class Dimensions
    {
        public double Width;
        public double Height;

        public enum PdfOrientation
        {
            Portrait,
            Landscape
        }

        /// <summary>
        /// Scales so that the side Orientation picks equals length: 612×792 with length 100 gives
        /// scale 7.92 and about 77.3×100. A length of 0 or less gives an equal-size copy.
        /// </summary>
        public Dimensions ScaleToFit(double length)
        {
            double scale = 1;
            if (length > 0)
            {
                if (Orientation == PdfOrientation.Landscape)
                {
                    scale = Width/length;    
                }
                else
                {
                    scale = Height/length;    
                }
            }
            return this.ScaledCopy(scale);
        }

        public Dimensions ScaledCopy(double scale)
        {
            if (scale != 0)
            {
                return new Dimensions() {Height = Height/scale, Width = Width/scale};
            }
            return null;
        }

        public PdfOrientation Orientation
        {
            get
            {
                return Width > Height ? PdfOrientation.Landscape : PdfOrientation.Portrait;
            }
        }
    }
}
