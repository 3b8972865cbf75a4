/*
 * Looks up an optional BrandShortName for an assembly name, and the Maybe is empty when there is
 * none.
 */
using CSharpFunctionalExtensions;

namespace SyncClientUpdater.Feed;

interface IBrandingProvider
{
    public Maybe<BrandShortName> GetBranding(string assemblyName);
}
