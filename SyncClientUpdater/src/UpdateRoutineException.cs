/*
 * Reports a failed update of one app installation. Every constructor starts the message with the
 * app identifier and the installation root. The message can also be followed by extra text or
 * carry an inner exception.
 */
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater;

internal class UpdateRoutineException : Exception
{
    /// <summary>
    /// The extra text follows the standard message after a single space. An empty additionalMessage
    /// therefore leaves only a trailing space.
    /// </summary>
    public UpdateRoutineException(AbsoluteDirectory installationRoot, AppIdentifier appIdentifier, string additionalMessage)
        : base(GetExceptionMessage(installationRoot, appIdentifier) + " " + additionalMessage)
    {
    }

    public UpdateRoutineException(AbsoluteDirectory installationRoot, AppIdentifier appIdentifier) :
        base(GetExceptionMessage(installationRoot, appIdentifier))
    {
    }

    public UpdateRoutineException(AbsoluteDirectory installationRoot, AppIdentifier appIdentifier, Exception innerException)
        : base(GetExceptionMessage(installationRoot, appIdentifier), innerException)
    {
    }

    private static string GetExceptionMessage(AbsoluteDirectory installationRoot, AppIdentifier appIdentifier)
    {
        return $"Failed to perform update routine for '{appIdentifier}' installation at '{installationRoot}'.";
    }
}
