/*
 * Custom is 0; Low, Mid and High are 1, 5 and 9.
 */
namespace PrintManager.Common
{
    public enum PrinterSpeeds
    {
        Custom,
        Low = 1,
        Mid = 5,
        High = 9,
    }
}
