/*
 * Tries to write a given length to a stream, reporting success.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Drawing;
using System.Resources;
internal interface IStreamReader
{
bool TryWrite(int length, System.IO.Stream stream);
}
