/*
 * Factory contract whose Create builds an IStreamWriter2 from a string and a System.Drawing Color.
 */
using System.Drawing;

[jcd(oad.Level2)]
internal interface IColorWriterFactory
{
    IStreamWriter2 Create(string p0, Color p1);
}
