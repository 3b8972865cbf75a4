/*
 * Turns an override settings DTO into an immutable object holding an optional file-system feed
 * directory, an optional channel suffix and a dev-mode flag, and ToDto turns it back. From checks
 * each optional string through Bind. Bind runs the factory inside Result.Try and logs a warning
 * with the exception message on failure. A value that fails then becomes None, so one bad setting
 * drops only itself and does not fail the whole config. Null gives both options empty and dev mode
 * off.
 */
using CSharpFunctionalExtensions;
using JetBrains.Annotations;
using NLog;
using SyncClientUpdater.Feed;
using SyncClientUpdater.FilePathing;
using SyncClientUpdater.Serialization.Installation;

namespace SyncClientUpdater.Config;

class OverrideConfig
{
    static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    protected OverrideConfig(
        Maybe<AbsoluteDirectory> fileSystemFeedDirectory,
        Maybe<Suffix> channelSuffixOverride,
        bool isDevMode = false)
    {
        FileSystemFeedDirectory = fileSystemFeedDirectory;
        ChannelSuffixOverride = channelSuffixOverride;
        IsDevMode = isDevMode;
    }

    /// <summary>
    /// A new instance is built on every access of Null.
    /// </summary>
    public static OverrideConfig Null => new NullOverrideConfig();
    public Maybe<AbsoluteDirectory> FileSystemFeedDirectory { get; }
    public Maybe<Suffix> ChannelSuffixOverride { get; }
    public bool IsDevMode { get; }

    /// <summary>
    /// An absent or blank feed directory and an absent suffix give None; a value that does not bind
    /// is logged and left out.
    /// </summary>
    public static OverrideConfig From(OverrideConfigDto dto)
    {
        var fileSystemFeedDirectory = string.IsNullOrWhiteSpace(dto.FileSystemFeedDirectory)
            ? Maybe<AbsoluteDirectory>.None
            : Bind(() => AbsoluteDirectory.FromPath(dto.FileSystemFeedDirectory), nameof(dto.FileSystemFeedDirectory));
        // Unlike the directory, only null counts as absent here, so an empty or blank suffix
        // string still goes to Suffix.From and is kept or dropped by that call.
        var channelSuffixOverride = dto.ChannelSuffixOverride is null
            ? Maybe<Suffix>.None
            : Bind(() => Suffix.From(dto.ChannelSuffixOverride), nameof(dto.ChannelSuffixOverride));

        return new OverrideConfig(fileSystemFeedDirectory, channelSuffixOverride, dto.IsDevMode);
    }

    /// <summary>
    /// Only exceptions thrown by the factory are caught, and their messages go into the warning.
    /// For example, a directory path that FromPath rejects gives None plus one logged line naming
    /// the DTO field.
    /// </summary>
    static Maybe<T> Bind<T>(Func<T> bind, string name)
    {
        return Result.Try(bind, exception => exception.Message)
            .TapError(error => Logger.Warn("Override config value {Name} is left out: {Error}", name, error))
            .Match(Maybe.From, _ => Maybe<T>.None);
    }

    public OverrideConfigDto ToDto()
    {
        OverrideConfigDto overrideConfigDto = new()
        {
            IsDevMode = IsDevMode
        };

        // Absent values are left unset, so the DTO keeps its own defaults for those fields.
        if (FileSystemFeedDirectory.HasValue)
            overrideConfigDto.FileSystemFeedDirectory = FileSystemFeedDirectory.GetValueOrThrow();

        if (ChannelSuffixOverride.HasValue)
            overrideConfigDto.ChannelSuffixOverride = ChannelSuffixOverride.GetValueOrThrow().ToString();

        return overrideConfigDto;
    }
}

class NullOverrideConfig : OverrideConfig
{
    /// <summary>
    /// Both options are None, and IsDevMode takes the base constructor's default of false.
    /// </summary>
    public NullOverrideConfig()
        : base(Maybe.None, Maybe.None)
    {
        // no op
    }
}
