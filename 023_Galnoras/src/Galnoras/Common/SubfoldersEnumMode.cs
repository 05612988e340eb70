/*
 * Subfolder enumeration choice: Exclude 0 or Include 1.
 */
namespace Galnoras.Common
{
    public enum SubfoldersEnumMode
    {
        Exclude = 0,

        Include = 1
    }
}
