/*
 * Stored as ushort; None is 0 and differs from an explicit Off.
 */
namespace PrintManager.Common
{
    public enum Economode : ushort
    {
        None,
        Off,
        On
    }
}
