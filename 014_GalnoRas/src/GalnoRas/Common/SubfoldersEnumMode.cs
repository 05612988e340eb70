/*
 * Whether subfolders are included; Exclude is zero and therefore the default.
 */
namespace Galnoras.Common
{
#region SubfoldersEnumMode

    /// <summary>
    /// SubfoldersEnumMode type
    /// </summary>
    internal enum SubfoldersEnumMode
    {
        Exclude = 0,
        Include = 1
    }

#endregion
}
