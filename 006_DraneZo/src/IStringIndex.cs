/*
 * Page positioner with settable start and end offsets. It also maps a position to a line index and
 * returns text for a start and a length.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IStringIndex : IPagePositioner
{
    int GetStart();

    void SetStart(int start);

    int GetEnd();

    void SetEnd(int end);

    int GetLineIndex(int position);

    string GetText(int start, int length);
}
