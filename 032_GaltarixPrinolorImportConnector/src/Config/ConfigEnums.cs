using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Index of each notification/archive setting in the destination editor's notification list.
    /// </summary>
    public enum eNotifStates
    {
        OK = 0,
        Partial = 1,
        Failed = 2,
        FolderOk = 3,
        FolderPartial = 4,
        FolderError = 5,
    }

    /// <summary>
    /// What an archive-to-folder action writes; values are bits of ArchiveToFolder.Format.
    /// </summary>
    [Flags]
    public enum ArchiveFormat : uint
    {
        EML = 1,
        FILE = 2,
        XML = 4,
    }

    /// <summary>
    /// Bits of a destination's ScalingFlagValue, passed to the conversion service.
    /// </summary>
    [Flags]
    public enum eScalingFlags
    {
        SF_SCALE = 1,
        SF_AUTOROTATE = 2,
    }

    /// <summary>
    /// Columns of the connection list of the configuration tool's main window.
    /// </summary>
    public enum ConnectionColumns
    {
        IsEnabled = 0,
        Name = 1,
        Url = 2,
    }

    /// <summary>
    /// Help topic aliases of the configuration tool's help file.
    /// </summary>
    public enum HELPTOPICS
    {
        HELP_ALIAS__2_EMAIL_ADDRESS_MAPPING_TABLE = 2,
        HELP_ALIAS__3_TWE_INTERNET_CONNECTION = 3,
    }

    /// <summary>
    /// Help context of the configuration tool's user guide.
    /// </summary>
    public enum HELPCONTEXT
    {
        HELP_TOPIC__4_CONNECTOR_APPLICATION_CONFIGURATION_TOOL_USER_S_GUIDE = 4,
    }
}
