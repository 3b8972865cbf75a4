using CSharpFunctionalExtensions;
using System;
using System.Collections.Generic;

namespace SyncClientUpdater.Feed;

/// <summary>
/// Represents the pair of architecture and suffix for updates
/// </summary>
/// <remarks>
/// Normally, the <see cref="Suffix"/> for a given <see cref="Channel"/> is None, however when a particular
/// version should be updated to, a suffix is used to request it.
///
/// Creating a <see cref="Channel"/> directly is not preferred to using an <see cref="IChannelBuilder"/>.
/// </remarks>
internal partial class Channel : IEquatable<Channel>
{
    /// <summary>
    /// None unless the brand constructor is used; an unbranded channel keeps no brand at all.
    /// </summary>
    private readonly Maybe<BrandShortName> _brandShortName = Maybe<BrandShortName>.None;
    private readonly Architecture _architecture;
    private readonly Suffix _suffix;

    public Channel(AppIdentifier appIdentifier, BrandShortName brandShortName, Architecture architecture, Suffix suffix)
        : this(appIdentifier, architecture, suffix)
    {
        _brandShortName = brandShortName;
    }

    public Channel(AppIdentifier appIdentifier, Architecture architecture, Suffix suffix)
    {
        App = appIdentifier;
        _architecture = architecture;
        _suffix = suffix;
    }

    public AppIdentifier App { get; }

    public Channel WithBrandShortName(BrandShortName brandShortName)
        => new(App, brandShortName, _architecture, _suffix);

    /// <summary>
    /// Keeps the brand if one is set, so brand and suffix can be applied in either order.
    /// </summary>
    public Channel WithSuffix(Suffix suffix)
        => _brandShortName.Map(brandShortName => new Channel(App, brandShortName, _architecture, suffix))
                    .GetValueOrDefault(() => new Channel(App, _architecture, suffix));

    /// <summary>
    /// Leaves out app and brand. With no suffix this is the bare architecture, e.g. "win_x64";
    /// otherwise "win_x64-" followed by the suffix.
    /// </summary>
    public override string ToString()
    {
        return _suffix == Suffix.None
            ? _architecture.Value
            : $"{_architecture}-{_suffix}";
    }

    /// <summary>
    /// The brand segment sits between the app and "releases"; the suffix goes after the
    /// architecture and before ".json". For the base channel with no suffix the file ends in
    /// "releases-v1.win_x64.json".
    /// </summary>
    public string ToChannelMetadataFileName()
    {
        return $"{App}-{GetOptionalBrandShortNameSegment()}releases-v1.{_architecture}{GetOptionalSuffixSegment()}.json";
    }

    // This is used in places where the channel must be set, but a specific channel can not necessarily
    // be determined yet. Only the suffix can then be applied on top of the base channel.
    public static Channel GetBaseChannel(AppIdentifier appIdentifier)
    {
        // The base channel is always win_x64, with no brand and no suffix.
        return new Channel(appIdentifier, Architecture.From("win_x64"), Suffix.None);
    }

    /// <summary>
    /// The brand followed by "-", or nothing for an unbranded channel.
    /// </summary>
    private string GetOptionalBrandShortNameSegment()
    {
        return _brandShortName.Map(brandShortName => $"{brandShortName}-").GetValueOrDefault(string.Empty);
    }

    private string GetOptionalSuffixSegment()
    {
        if (_suffix != Suffix.None)
        {
            return $"-{_suffix}";
        }
        return string.Empty;
    }

    public bool Equals(Channel? other)
    {
        return other is not null
               && App == other.App
               && _brandShortName == other._brandShortName
               && _architecture == other._architecture
               && _suffix == other._suffix;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as Channel);
    }

    public override int GetHashCode()
    {
        // Brand is part of the hash, so channels that differ only by brand hash differently.
        return HashCode.Combine(_brandShortName, _architecture, _suffix, App);
    }

    public static bool operator ==(Channel? left, Channel? right)
    {
        // EqualityComparer handles nulls here: two nulls are equal, and one null is unequal to any
        // channel.
        return EqualityComparer<Channel?>.Default.Equals(left, right);
    }

    public static bool operator !=(Channel? left, Channel? right)
    {
        return !(left == right);
    }
}
