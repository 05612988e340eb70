/*
 * Returns the first element of an HtmlCollection, or null when it is empty, and disposes the
 * enumerator in both cases.
 */
using System.Collections.Generic;

internal static class EnumerableHelpers
{
    public static Element6 FirstOrDefaultElement(HtmlCollection source)
    {
        Element6 result = default(Element6);
        using (IEnumerator<Element6> enumerator = source.GetEnumerator())
        {
            if (enumerator.MoveNext())
            {
                Element6 first = enumerator.Current;
                result = first;
            }
            else
            {
                Element6 empty = null;
                result = empty;
            }
        }

        return result;
    }
}
