/*
 * Visits an aaam expression and returns an aaam in its place.
 */
namespace DraneZo
{
    internal interface IExpressionVisitor
    {
        aaam Visit(aaam expression);
    }
}
