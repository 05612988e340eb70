/*
 * Host that adds oox elements and returns its elements as an ICssValue List.
 */
using System.Collections.Generic;

internal interface IElementHost
{
    void AddElement(oox element);
    List<ICssValue> GetElements();
}
