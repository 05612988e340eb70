/*
 * Gives a list of PDF objects and a ColorSpace2 body.
 */
using System.Collections.Generic;

internal interface IPathSource
{
    IList<IPdfObject> GetObjects();
    ColorSpace2 GetBody();
}
