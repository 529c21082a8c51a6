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
    }
}
