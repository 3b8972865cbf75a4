/*
 * Pairs an installation root with the identifier of the app to update there; both are fixed when
 * the candidate is constructed.
 */
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater;

internal class UpdateCandidate(AbsoluteDirectory installationRoot, AppIdentifier appIdentifier)
{
    public AbsoluteDirectory InstallationRoot { get; } = installationRoot;

    public AppIdentifier AppIdentifier { get; } = appIdentifier;
}
