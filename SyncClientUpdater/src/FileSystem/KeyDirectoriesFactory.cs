/*
 * Builds key directories under an installation root and prepares them with the injected file
 * system before returning them.
 */
using SyncClientUpdater.FilePathing;


namespace SyncClientUpdater.FileSystem;

internal class KeyDirectoriesFactory : IKeyDirectoriesFactory {

    public KeyDirectoriesFactory (
        IFileSystem fileSystem
    )
    {
        _fileSystem = fileSystem;
    }

    public IKeyDirectories CreateAndPrepare (AbsoluteDirectory installationRoot) {
        KeyDirectories newKeyDirectories = new KeyDirectories(installationRoot);
        // Preparing here means callers only ever receive already prepared directories.
        newKeyDirectories.Prepare(_fileSystem);
        return newKeyDirectories;
    }


    IFileSystem _fileSystem;

}
