/*
 * Returns an sjg element through one getter and declares no other member.
 */
using System.Drawing.Drawing2D;

internal interface IElementHandle
{
    sjg GetElement();
}
