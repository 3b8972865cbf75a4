/*
 * An enumerable collection of assets rooted at one base directory, which can be checked as a whole
 * through a Result.
 */
using CSharpFunctionalExtensions;
using SyncClientUpdater.FilePathing;

namespace SyncClientUpdater.Assets;

internal interface IAssetCollection : IEnumerable<Asset>
{
    AbsoluteDirectory BaseDirectory { get; }

    Result Verify();
}
