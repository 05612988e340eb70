/*
 * Byte-backed job kind: User (0) or System (1).
 */
namespace Galnoras.Common
{
    public enum JobType : byte
    {
        User,

        System
    }
}
