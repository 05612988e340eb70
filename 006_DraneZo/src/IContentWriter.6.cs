/*
 * Writes content to a TextWriter under IRenderOptions and returns a cgm.
 */
using System.Resources;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;

internal interface IContentWriter
{
    cgm Write(IRenderOptions options, System.IO.TextWriter writer);
}
