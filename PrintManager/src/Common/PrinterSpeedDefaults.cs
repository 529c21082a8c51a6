namespace PrintManager.Common
{
    /// <summary>
    /// What a printer's speed settings start at: a mid speed with no adjustments.
    /// </summary>
    public static class PrinterSpeedDefaults
    {
        public const PrinterSpeeds DefaultPrinterSpeed = PrinterSpeeds.Mid;
        public const int DefaultCollateAdjustment = 0;
        public const int DefaultDuplexAdjustment = 0;
        public const int DefaultColorAdjustment = 0;
    }
}
