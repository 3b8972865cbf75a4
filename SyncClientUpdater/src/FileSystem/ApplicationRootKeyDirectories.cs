using System;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.FileSystem
{
    /// <summary>
    /// Used in combination with an application package update
    /// </summary>
    internal class ApplicationRootKeyDirectories
        : KeyDirectories,
            IApplicationRootKeyDirectories
    {
        /// <summary>
        /// The application runs from the installation root, so this is given by <see cref="AppContext.BaseDirectory"/>.
        /// </summary>
        public ApplicationRootKeyDirectories()
            : base(AbsoluteDirectory.FromPath(AppContext.BaseDirectory)) { }
    }
}
