/*
 * Lists three line join styles: miter, round and bevel.
 */
namespace DraneZo.Operators
{
    public enum LineJoin
    {
        MiterJoin,
        RoundJoin,
        BevelJoin
    }
}
