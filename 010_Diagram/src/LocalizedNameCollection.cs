//.net 
using System;

//own
using Aspose.Diagram;

/// <summary>
/// A list of code-to-name pairs. The constructor fills it once from the local-string sections of
/// the given shape list.
/// </summary>
internal sealed class LocalizedNameCollection : Collection<IdNamePair>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ShapeList4 layoutFlowSec;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _type;
    public LocalizedNameCollection(ShapeList4 sec, int type)
    {
        this.layoutFlowSec = sec;
        this._type = type;
        LoadNames();
    }

    /// <summary>
    /// Does a linear search and returns the first matching name. An unknown code gives
    /// String.Empty, not null.
    /// </summary>
    public String FindName(int flow)
    {
        String ret = String.Empty;

        foreach (IdNamePair layoutflow in this.InnerList)
        {
            if (layoutflow.GetCode()== flow)
            {
                ret = layoutflow.GetName();
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Appends without clearing, so a second call after construction adds duplicate pairs. FindName
    /// still returns the first of them.
    /// </summary>
    public void LoadNames()
    {
        String val;
        ShapeList4 sections = layoutFlowSec.SelectShapesOfKind(VisioSectionType.LocalString);
        foreach (BlockSegment flow in sections)
        {
            // The section header's left value becomes the lookup code.
            int flowVal = flow.GetHeader().GetLeft();
            val = BinaryConverter.ReadUnicodeString(flow.GetData());
            // For type 6, the Unicode read just above is discarded and the data is read again as a
            // null-terminated string from offset 0.
            if (_type == 6)
            {
                val = BinaryConverter.ReadNullTerminatedString(flow.GetData(), 0);
            }
            this.InnerList.Add(new IdNamePair(flowVal, val));
        }
    }
}
