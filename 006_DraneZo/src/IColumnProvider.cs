/*
 * Supplies a list of IDimensionValue columns for the area given as a BoundingBox.
 */
using System.Collections.Generic;

internal interface IColumnProvider {
    System.Collections.Generic.List<IDimensionValue> GetColumns(BoundingBox bounds);
}
