/*
 * Gives a named type to a list of ConversionState2 items.
 */
using System.Collections.Generic;

internal sealed class AppList : List<ConversionState2>
{
    public AppList()
    {
    }
}
