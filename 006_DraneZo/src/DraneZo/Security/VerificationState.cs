/*
 * Lists verification states, numbered 0 to 2: valid, invalid or undefined.
 */
namespace DraneZo.Security
{
    public enum VerificationState
    {
        Valid,
        Invalid,
        Undefined
    }
}
