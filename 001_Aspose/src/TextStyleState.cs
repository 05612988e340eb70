/*
 * Mutable holder for text layout state: a level, a point, a numbering scheme and a bullet, plus
 * three stacks created empty with each instance.
 */
using System.Collections;
using System.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class TextStyleState
{
    internal Stack SavedStates = new Stack();
    internal Stack SavedPositions = new Stack();
    internal Stack SavedBullets = new Stack();
    internal int Level;
    internal Point Position;
    internal TextAutonumberScheme Scheme;
    internal Aspose.Cells.Drawing.Texts.Bullet Bullet;

	public TextStyleState()
	{
	}
}
