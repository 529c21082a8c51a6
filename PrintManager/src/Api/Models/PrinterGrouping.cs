namespace PrintManager.Api.Models
{
    /// <summary>
    /// What printers are grouped by when listed (PrinterRepository.GetPrintersInGroup).
    /// </summary>
    public enum PrinterGrouping
    {
        None,
        UseLocation,
        UseGroupName,
        UseServerName
    }
}
