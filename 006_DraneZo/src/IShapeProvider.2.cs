/*
 * Returns its shapes as an array of FontInfo values.
 */
using System.Xml.XPath;
using System.Xml.Schema;

internal interface IShapeProvider {
    FontInfo[] GetShapes();
}
