/*
 * Supplies an array of unsigned integer identifiers through one method.
 */
namespace DraneZo
{
    internal interface IIdentifierSource
    {
        uint[] GetIds();
    }
}
