/*
 * Lists three line cap styles: butt, round and square.
 */
namespace DraneZo.Operators
{
    public enum LineCap
    {
        ButtCap,
        RoundCap,
        SquareCap
    }
}
