/*
 * Lists validation outcomes, numbered 0 to 2: valid, invalid or undefined.
 */
namespace DraneZo.Security
{
    public enum ValidationStatus
    {
        Valid,
        Invalid,
        Undefined
    }
}
