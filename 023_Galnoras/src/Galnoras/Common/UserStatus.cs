/*
 * User states: Active 0, then Suspened 1 and Disabled 2.
 */
namespace Galnoras.Common
{
    public enum UserStatus
    {
        Active = 0,

        Suspened,
        
        Disabled
    }
}
