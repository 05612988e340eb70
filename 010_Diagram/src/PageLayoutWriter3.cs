/// <summary>
/// Writes each field of a page layout to an XML stream writer as one element, in the fixed sequence
/// set by WriteAll, with element names taken from StringTable. Boolean fields go through
/// WriteBoolValueElement, PlowCode and PageShapeSplit through WriteIntValueElement, and the spacing
/// and factor values through WriteDoubleValueElement. The enum-like fields go through
/// WriteFormulaElement, which gets the field's Ufe together with its Value cast to int. WriteAll
/// calls LineRouteExt before PlaceFlip, the reverse of the declared method order, so editing
/// WriteAll changes the output order. Nothing here opens or closes an enclosing element, and layout
/// and writer are used without null checks.
/// </summary>
internal sealed class PageLayoutWriter3
{
    private Aspose.Diagram.PageLayout layout;
    private XmlStreamWriter writer;

    internal PageLayoutWriter3( Aspose.Diagram.PageLayout e, XmlStreamWriter f )
    {
        this.layout = e;
        this.writer = f;
    }

    internal void WriteAll()
    {
        this.WriteResizePage();
        this.WriteEnableGrid();
        this.WriteDynamicsOff();
        this.WriteCtrlAsInput();
        this.WritePlaceStyle();
        this.WriteRouteStyle();
        this.WritePlaceDepth();
        this.WritePlowCode();
        this.WriteLineJumpCode();
        this.WriteLineJumpStyle();
        this.WritePageLineJumpDirX();
        this.WritePageLineJumpDirY();
        this.WriteLineToNodeX();
        this.WriteLineToNodeY();
        this.WriteBlockSizeX();
        this.WriteBlockSizeY();
        this.WriteAvenueSizeX();
        this.WriteAvenueSizeY();
        this.WriteLineToLineX();
        this.WriteLineToLineY();
        this.WriteLineJumpFactorX();
        this.WriteLineJumpFactorY();
        this.WriteLineAdjustFrom();
        this.WriteLineAdjustTo();
        this.WriteLineRouteExt();
        this.WritePlaceFlip();
        this.WritePageShapeSplit();
    }

    internal void WriteResizePage()
    {
        this.writer.WriteBoolValueElement( StringTable.GetString2( -231441522 ), this.layout.ResizePage );
    }

    internal void WriteEnableGrid()
    {
        this.writer.WriteBoolValueElement( StringTable.GetString2( -231441505 ), this.layout.EnableGrid );
    }

    internal void WriteDynamicsOff()
    {
        this.writer.WriteBoolValueElement( StringTable.GetString2( -231441816 ), this.layout.DynamicsOff );
    }

    internal void WriteCtrlAsInput()
    {
        this.writer.WriteBoolValueElement( StringTable.GetString2( -231441798 ), this.layout.CtrlAsInput );
    }

    internal void WritePlaceStyle()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441838 ), this.layout.PlaceStyle.Ufe, ( int )this.layout.PlaceStyle.Value );
    }

    internal void WriteRouteStyle()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441885 ), this.layout.RouteStyle.Ufe, ( int )this.layout.RouteStyle.Value );
    }

    internal void WritePlaceDepth()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441908 ), this.layout.PlaceDepth.Ufe, ( int )this.layout.PlaceDepth.Value );
    }

    internal void WritePlowCode()
    {
        this.writer.WriteIntValueElement( StringTable.GetString2( -231441891 ), this.layout.PlowCode );
    }

    internal void WriteLineJumpCode()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441684 ), this.layout.LineJumpCode.Ufe, ( int )this.layout.LineJumpCode.Value );
    }

    internal void WriteLineJumpStyle()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441665 ), this.layout.LineJumpStyle.Ufe, ( int )this.layout.LineJumpStyle.Value );
    }

    internal void WritePageLineJumpDirX()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441717 ), this.layout.PageLineJumpDirX.Ufe, ( int )this.layout.PageLineJumpDirX.Value );
    }

    internal void WritePageLineJumpDirY()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441710 ), this.layout.PageLineJumpDirY.Ufe, ( int )this.layout.PageLineJumpDirY.Value );
    }

    internal void WriteLineToNodeX()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231441735 ), this.layout.LineToNodeX );
    }

    internal void WriteLineToNodeY()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231441781 ), this.layout.LineToNodeY );
    }

    internal void WriteBlockSizeX()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231441771 ), this.layout.BlockSizeX );
    }

    internal void WriteBlockSizeY()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442074 ), this.layout.BlockSizeY );
    }

    internal void WriteAvenueSizeX()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442057 ), this.layout.AvenueSizeX );
    }

    internal void WriteAvenueSizeY()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442111 ), this.layout.AvenueSizeY );
    }

    internal void WriteLineToLineX()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442093 ), this.layout.LineToLineX );
    }

    internal void WriteLineToLineY()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442115 ), this.layout.LineToLineY );
    }

    internal void WriteLineJumpFactorX()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442161 ), this.layout.LineJumpFactorX );
    }

    internal void WriteLineJumpFactorY()
    {
        this.writer.WriteDoubleValueElement( StringTable.GetString2( -231442155 ), this.layout.LineJumpFactorY );
    }

    internal void WriteLineAdjustFrom()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441949 ), this.layout.LineAdjustFrom.Ufe, ( int )this.layout.LineAdjustFrom.Value );
    }

    internal void WriteLineAdjustTo()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441976 ), this.layout.LineAdjustTo.Ufe, ( int )this.layout.LineAdjustTo.Value );
    }

    internal void WritePlaceFlip()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231441957 ), this.layout.PlaceFlip.Ufe, ( int )this.layout.PlaceFlip.Value );
    }

    internal void WriteLineRouteExt()
    {
        this.writer.WriteFormulaElement( StringTable.GetString2( -231442005 ), this.layout.LineRouteExt.Ufe, ( int )this.layout.LineRouteExt.Value );
    }

    internal void WritePageShapeSplit()
    {
        this.writer.WriteIntValueElement( StringTable.GetString2( -231441994 ), this.layout.PageShapeSplit );
    }

}
