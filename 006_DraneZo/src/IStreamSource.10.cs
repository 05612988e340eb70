/*
 * Returns its vjx source and saves to a path or a stream.
 */
using System.Resources;
using System.IO;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo;

internal interface IStreamSource
{
    vjx GetSource();
    void Save(string path);
    void Save(System.IO.Stream stream);
}
