/*
 * Receives start, end, text and comment callbacks, each given a formatter. It can also return text
 * for a start and a length.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ITextSink
{
    void WriteStart(IFormatter formatter);

    void WriteEnd(IFormatter formatter);

    void WriteText(IFormatter formatter);

    void WriteComment(IFormatter formatter);

    string GetText(int start, int length);
}
