/*
 * Places an iry item at a PointF location with a SizeF size, and inherits bounds information.
 */
using System.Drawing;

internal interface IPlacementContext : IBoundsInfo, aapk
{
    void Place(iry item, PointF location, SizeF size);
}
