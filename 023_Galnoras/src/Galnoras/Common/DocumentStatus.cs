/*
 * Document processing states: Pending 0, Processing 1, Processed 2.
 */
namespace Galnoras.Common
{
    public enum DocumentStatus
    {
        Pending,

        Processing,

        Processed
    }
}
