/*
 * Job document error codes: Unexpected -1, InvalidFormat 1, NotSupported 2.
 */
namespace Galnoras.Common
{
    public enum JobDocumentError
    {
        Unexpected = -1,

        InvalidFormat = 1,

        NotSupported = 2
    }
}
