using System;

namespace PrintManager.Printing
{
    /// <summary>
    /// Whether a web print gets a cover sheet; travels as its integer value.
    /// </summary>
    [Flags]
    public enum CoverSheetFlags
    {
        None = 0,
        CoverSheet = 1
    }
}
