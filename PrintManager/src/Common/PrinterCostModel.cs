namespace PrintManager.Common
{
    /// <summary>
    /// UseProfile is 0 and is the default.
    /// </summary>
    public enum PrinterCostModel
    {
        UseProfile,
        Basic,
        Advanced,
        /// <summary>
        /// Legacy import: Area for plotters, SheetRanges for other printers with their own costs.
        /// </summary>
        Area,
        SheetRanges,
    }
}
