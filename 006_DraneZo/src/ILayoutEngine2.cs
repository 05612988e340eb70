/*
 * Arranges a uf against an abbd, given a list of oes subset fonts.
 */
using System.Collections.Generic;

internal interface ILayoutEngine2
{
    void Arrange(uf r, abbd val, List<oes> subsetFonts);
}
