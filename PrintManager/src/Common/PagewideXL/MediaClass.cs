namespace PrintManager.Common.PagewideXL
{
    /// <summary>
    /// The media classes of a wide-format printer; the MediaClassType table holds one row per value.
    /// </summary>
    public enum MediaClass
    {
        PlainPaper,
        CorePaper,
        OtherRoll
    }
}
