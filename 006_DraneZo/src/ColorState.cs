/*
 * Pairs a float opacity with a list of ukw entries, both private to the class.
 */
using System.Collections.Generic;

internal sealed class ColorState
{
    private float opacity;

    private List<ukw> stops;
}
