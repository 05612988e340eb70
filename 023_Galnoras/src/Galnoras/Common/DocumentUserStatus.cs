/*
 * Document user states: Pending 0, Accepted 1, Declined 2.
 */
namespace Galnoras.Common
{
    public enum DocumentUserStatus
    {
        Pending = 0,
        Accepted = 1,
        Declined = 2
    }
}
