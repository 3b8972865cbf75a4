/*
 * Holds the installed version, read from a DTO string and written back as a string by ToDto.
 * SetVersion replaces the version in place. From parses with VersionParser.InformativeParse. On an
 * argument, format or overflow exception it logs a warning and returns Default, whose version is
 * 0.0.0.0. Exceptions of any other type propagate to the caller.
 */
using System;
using JetBrains.Annotations;
using NLog;
using SyncClientUpdater.Serialization.Installation;
using SyncClientUpdater.Util;

namespace SyncClientUpdater.Config;

public partial class VersionConfig
{
    static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    protected VersionConfig(Version installedVersion)
    {
        InstalledVersion = installedVersion;
    }

    public Version InstalledVersion { get; private set; }

    public void SetVersion(Version version)
    {
        InstalledVersion = version;
    }

    protected static Version DefaultInstalledVersion { get; } = new(0, 0, 0, 0);

    /// <summary>
    /// Each access builds a new instance, so calling SetVersion on one Default does not change
    /// another.
    /// </summary>
    public static VersionConfig Default => new DefaultVersionConfig();

    /// <summary>
    /// A missing or unparseable installed version is logged and gives <see cref="Default"/>.
    /// </summary>
    public static VersionConfig From(VersionConfigDto dto)
    {
        try
        {
            return new VersionConfig(VersionParser.InformativeParse(dto.InstalledVersion));
        }
        catch (Exception exception) when (exception is ArgumentException or FormatException or OverflowException)
        {
            Logger.Warn(exception, "Installed version could not be read, assuming the default version.");
            return Default;
        }
    }

    public VersionConfigDto ToDto()
    {
        return new VersionConfigDto
        {
            InstalledVersion = InstalledVersion.ToString()
        };
    }

    internal class DefaultVersionConfig : VersionConfig
    {
        public DefaultVersionConfig() : base(DefaultInstalledVersion)
        {
            // no op
        }
    }
}
