/*
 * Creates an IInstallationUpdater bound to one channel, one feed, one installation and that
 * installation's key directories.
 */
using SyncClientUpdater.Feed;
using SyncClientUpdater.FileSystem;

namespace SyncClientUpdater.Install;

internal interface IInstallationUpdaterFactory
{
    IInstallationUpdater Create(Channel channel, IFeed feed, Installation installation,
        IKeyDirectories keyDirectories);
}
