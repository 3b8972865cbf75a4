using CSharpFunctionalExtensions;
using SyncClientUpdater.Config;
using System.Reflection;

namespace SyncClientUpdater.Feed;

/// <summary>
/// Helps to provide an instance of <see cref="Channel"/>
///
/// Assists the SyncClientUpdater in using the correct channel metadata - that gets published. Whereas the <see cref="Channel"/>
/// class represents a pair of architecture and suffix for updates, the channel builder creates a <see cref="Channel"/> that
/// is also aware of the brand short name, when one is provided for this assembly.
/// </summary>
internal class ChannelBuilder : IChannelBuilder
{
    /// <summary>
    /// Branding is looked up by this assembly's name, not by the app identifier.
    /// </summary>
    private static string AssemblyName => typeof(ChannelBuilder).Assembly.GetName().Name!;

    private readonly IBrandingProvider _brandingProvider;

    public ChannelBuilder(IBrandingProvider brandingProvider)
    {
        _brandingProvider = brandingProvider;
    }

    public Channel Build(AppIdentifier appIdentifier, Suffix suffix)
    {
        // The base channel has no brand, so WithSuffix takes its unbranded path;
        // WithBrandShortName then keeps this suffix.
        Channel baseChannel = Channel.GetBaseChannel(appIdentifier).WithSuffix(suffix);

        // If no branding is found, the unbranded channel is returned unchanged.
        return _brandingProvider.GetBranding(AssemblyName)
            .Match(shortName => baseChannel.WithBrandShortName(shortName), () => baseChannel);
    }
}
