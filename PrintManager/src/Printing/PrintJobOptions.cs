using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// How a job is to be printed: copies, colour, two-sided printing and the paper tray.
    /// </summary>
    [DataContract]
    public class PrintJobOptions
    {
        [DataMember]
        public int Copies { get; set; }
        [DataMember]
        public ColorSetting Color { get; set; }
        [DataMember]
        public DuplexSetting Duplex { get; set; }
        [DataMember]
        public int PaperTray { get; set; }

        public enum ColorSetting
        {
            Color,
            Grayscale
        }

        /// <summary>
        /// Cast straight to the printer's duplex setting: 1 = simplex, 2 = vertical, 3 = horizontal.
        /// </summary>
        public enum DuplexSetting
        {
            Simplex = 1,
            VerticalBinding = 2,
            HorizontalBinding = 3
        }

        /// <summary>
        /// The value is the number of pages on one sheet.
        /// </summary>
        public enum NupSettings
        {
            None = 1,
            TwoPagePerSheet = 2,
            FourPagePerSheet = 4,
            SixPagePerSheet = 6,
            NinePagePerSheet = 9,
            SixteenPagePerSheet = 16
        }
    }
}
