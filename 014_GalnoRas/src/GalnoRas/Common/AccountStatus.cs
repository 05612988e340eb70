/*
 * Account statuses stored in one byte; Active is zero and so is the default value.
 */
namespace Galnoras.Common
{
#region AccountStatus

    /// <summary>
    /// Account statuses
    /// </summary>
    internal enum AccountStatus : byte
    {
        Active = 0x00,
        Suspened = 0x01,
        Closed = 0x02
    }

#endregion
}
