/*
 * Builds rectangle equality from its four edges, Left, Top, Right and Bottom, taken together as
 * the compared values.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class Rectangle : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Left;
            yield return Top;
            yield return Right;
            yield return Bottom;
        }
    }
}
