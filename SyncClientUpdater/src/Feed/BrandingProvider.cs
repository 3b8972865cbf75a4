/*
 * Yields the EDA brand when an assembly name starts with that brand's value, ignoring case. Null
 * or any other name yields None.
 */
using CSharpFunctionalExtensions;

namespace SyncClientUpdater.Feed;

class BrandingProvider : IBrandingProvider
{
    public Maybe<BrandShortName> GetBranding(string? assemblyName)
    {
        if(assemblyName == null) return Maybe<BrandShortName>.None;

        if(!assemblyName.StartsWith(BrandShortName.EDA.Value, StringComparison.OrdinalIgnoreCase))
        {
            return Maybe<BrandShortName>.None;
        }

        return BrandShortName.EDA;
    }
}
