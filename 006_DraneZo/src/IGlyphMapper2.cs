/*
 * Splits a brx source into groups, optionally constrained by a given size.
 */
using System.Drawing;

internal interface IGlyphMapper2 {
    Group[] GetGroups(brx source);
    Group[] GetGroups(brx source, SizeF size);
}
