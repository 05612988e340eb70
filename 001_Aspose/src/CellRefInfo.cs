/*
 * Plain mutable record holding a source kind, a label, an offset, a tag and a mark flag.
 */
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using Aspose.Cells;

internal sealed class CellRefInfo
{
    internal TagKind Source;
    
    internal string Label;
    
    internal int Offset;
    
    internal string Tag;
    
    internal bool IsMarked;
}
