/*
 * Formats an exception's message and stack trace as two lines separated by CRLF.
 */
namespace SyncClientUpdater.Util;

public static class ExceptionFormatter
{
    public static string IncludeTrace(Exception exception)
    {
        // The stack trace is null when the exception was never thrown, and it then interpolates as
        // empty.
        return $"Message: {exception.Message}\r\nStack trace: {exception.StackTrace}";
    }
}
