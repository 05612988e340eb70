/*
 * Archive formats; Zip, with value 0, is the only member.
 */
namespace Galnoras.Common
{
    public enum ArchiveType
    {
        Zip = 0
    }
}
