/*
 * Log severities 0 to 3, running from Fatal through Trace.
 */
namespace PrintManager.Common
{
    public enum LogLevel
    {
        Fatal,
        Error,
        Debug,
        Trace,
    }
}
