/*
 * Script-visible contract for writing the object's content to a TextWriter.
 */
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccessAttribute(JsExposureKind.IE8)]
internal interface ITextWritable {
    void WriteTo(TextWriter writer);
}
