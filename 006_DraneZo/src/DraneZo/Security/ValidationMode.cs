/*
 * Lists three validation modes, from None (0) to Strict (2).
 */
namespace DraneZo.Security
{
    public enum ValidationMode
    {
        None,
        OnlyCheck,
        Strict
    }
}
