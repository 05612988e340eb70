/*
 * Origin of a job; Api is zero and therefore the default.
 */
namespace Galnoras.Common
{
#region JobSource

    /// <summary>
    /// Job source
    /// </summary>
    internal enum JobSource
    {
        Api = 0x0000,
        Email = 0x0001,
        Website = 0x0002
    }

#endregion
}
