/*
 * Maps a page layout's properties to named cells in both directions. InitializeChildren registers
 * 27 cell names, each with a pair of MethodInvoker objects bound to this instance. ReadElements
 * pulls names from abap(), looks each one up in a shared table built on first use, and calls the
 * matching parameterless method. That method hands the property to fuq and, for enum-backed
 * properties, also stores an int from abap() cast to the enum. WriteElements walks the same names
 * in the same order and calls the string-taking methods, each emitting one property under the name
 * it is given; the Del flag is read and written on its own.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

/// <summary>
/// Reads and writes the layout properties of page.
/// </summary>
internal class PageLayoutWriter : ElementBase
{
    /// <summary>
    /// The layout that every read method fills and every write method emits; set once in the
    /// constructor.
    /// </summary>
    private PageLayout _Layout;

    /// <summary>
    /// Initialize the class to read and write the layout properties of page.
    /// </summary>
    /// <param name="layout">PageLayout</param>
    public PageLayoutWriter(PageLayout layout, DisposableBase2 request) : base(layout.aeqm(), request)
    {
        // The base receives layout.aeqm() and the request; this class keeps the layout itself for
        // direct property access.
        _Layout = layout;
    }

    protected override void InitializeChildren()
    {
        // These are the same 27 strings, in the same order, as indexes 0 to 26 of the read table
        // and the names WriteElements passes.
        abar().Register(StringTable.GetString2(-231441522), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392749)), new MethodInvoker(this, StringTable.GetString2(-231393136)) });
        abar().Register(StringTable.GetString2(-231441505), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392520)), new MethodInvoker(this, StringTable.GetString2(-231393411)) });
        abar().Register(StringTable.GetString2(-231441816), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392571)), new MethodInvoker(this, StringTable.GetString2(-231393462)) });
        abar().Register(StringTable.GetString2(-231441798), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392557)), new MethodInvoker(this, StringTable.GetString2(-231393456)) });
        abar().Register(StringTable.GetString2(-231441838), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392583)), new MethodInvoker(this, StringTable.GetString2(-231393474)) });
        abar().Register(StringTable.GetString2(-231441885), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392634)), new MethodInvoker(this, StringTable.GetString2(-231393525)) });
        abar().Register(StringTable.GetString2(-231441908), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392621)), new MethodInvoker(this, StringTable.GetString2(-231393520)) });
        abar().Register(StringTable.GetString2(-231441891), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392904)), new MethodInvoker(this, StringTable.GetString2(-231393283)) });
        abar().Register(StringTable.GetString2(-231441684), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392949)), new MethodInvoker(this, StringTable.GetString2(-231393336)) });
        abar().Register(StringTable.GetString2(-231441665), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392942)), new MethodInvoker(this, StringTable.GetString2(-231393321)) });
        abar().Register(StringTable.GetString2(-231441717), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392966)), new MethodInvoker(this, StringTable.GetString2(-231393345)) });
        abar().Register(StringTable.GetString2(-231441710), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392995)), new MethodInvoker(this, StringTable.GetString2(-231393406)) });
        abar().Register(StringTable.GetString2(-231441735), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392800)), new MethodInvoker(this, StringTable.GetString2(-231393691)) });
        abar().Register(StringTable.GetString2(-231441781), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392818)), new MethodInvoker(this, StringTable.GetString2(-231393677)) });
        abar().Register(StringTable.GetString2(-231441771), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392812)), new MethodInvoker(this, StringTable.GetString2(-231393703)) });
        abar().Register(StringTable.GetString2(-231442074), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392863)), new MethodInvoker(this, StringTable.GetString2(-231393754)) });
        abar().Register(StringTable.GetString2(-231442057), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392882)), new MethodInvoker(this, StringTable.GetString2(-231393741)) });
        abar().Register(StringTable.GetString2(-231442111), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231392876)), new MethodInvoker(this, StringTable.GetString2(-231393767)) });
        abar().Register(StringTable.GetString2(-231442093), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393182)), new MethodInvoker(this, StringTable.GetString2(-231393561)) });
        abar().Register(StringTable.GetString2(-231442115), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393208)), new MethodInvoker(this, StringTable.GetString2(-231393587)) });
        abar().Register(StringTable.GetString2(-231442161), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393194)), new MethodInvoker(this, StringTable.GetString2(-231393573)) });
        abar().Register(StringTable.GetString2(-231442155), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393224)), new MethodInvoker(this, StringTable.GetString2(-231393603)) });
        abar().Register(StringTable.GetString2(-231441949), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393278)), new MethodInvoker(this, StringTable.GetString2(-231393657)) });
        abar().Register(StringTable.GetString2(-231441976), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393045)), new MethodInvoker(this, StringTable.GetString2(-231393944)) });
        abar().Register(StringTable.GetString2(-231441957), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393038)), new MethodInvoker(this, StringTable.GetString2(-231393929)) });
        abar().Register(StringTable.GetString2(-231442005), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393058)), new MethodInvoker(this, StringTable.GetString2(-231393981)) });
        abar().Register(StringTable.GetString2(-231441994), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231393115)), new MethodInvoker(this, StringTable.GetString2(-231394006)) });
    }

    protected override void ReadElements()
    {
        TokenReader iterator = new TokenReader();
        // The loop ends when abap().eyo returns false; each pass may yield a name through the
        // iterator, and a null name is skipped.
        while (abap().eyo(iterator, StringTable.GetString2(-231392766)))
        {
            String name;
            if ((name = iterator.ooh()) != (null))
            {
                // The name-to-index table is static, built once on the first name read, and then
                // reused by every later instance; its 28 entries take indexes 0 to 27.
                if (LookupTables.LookupTable028 == null)
                {
                    Dictionary<string, int> hashtable = new Dictionary<string, int>(28);
                    hashtable.Add(StringTable.GetString2(-231441522), 0);
                    hashtable.Add(StringTable.GetString2(-231441505), 1);
                    hashtable.Add(StringTable.GetString2(-231441816), 2);
                    hashtable.Add(StringTable.GetString2(-231441798), 3);
                    hashtable.Add(StringTable.GetString2(-231441838), 4);
                    hashtable.Add(StringTable.GetString2(-231441885), 5);
                    hashtable.Add(StringTable.GetString2(-231441908), 6);
                    hashtable.Add(StringTable.GetString2(-231441891), 7);
                    hashtable.Add(StringTable.GetString2(-231441684), 8);
                    hashtable.Add(StringTable.GetString2(-231441665), 9);
                    hashtable.Add(StringTable.GetString2(-231441717), 10);
                    hashtable.Add(StringTable.GetString2(-231441710), 11);
                    hashtable.Add(StringTable.GetString2(-231441735), 12);
                    hashtable.Add(StringTable.GetString2(-231441781), 13);
                    hashtable.Add(StringTable.GetString2(-231441771), 14);
                    hashtable.Add(StringTable.GetString2(-231442074), 15);
                    hashtable.Add(StringTable.GetString2(-231442057), 16);
                    hashtable.Add(StringTable.GetString2(-231442111), 17);
                    hashtable.Add(StringTable.GetString2(-231442093), 18);
                    hashtable.Add(StringTable.GetString2(-231442115), 19);
                    hashtable.Add(StringTable.GetString2(-231442161), 20);
                    hashtable.Add(StringTable.GetString2(-231442155), 21);
                    hashtable.Add(StringTable.GetString2(-231441949), 22);
                    hashtable.Add(StringTable.GetString2(-231441976), 23);
                    hashtable.Add(StringTable.GetString2(-231441957), 24);
                    hashtable.Add(StringTable.GetString2(-231442005), 25);
                    hashtable.Add(StringTable.GetString2(-231441994), 26);
                    hashtable.Add(StringTable.GetString2(-231441852), 27);
                    LookupTables.LookupTable028 = hashtable;
                }
                int index;
                // A name not in the table is ignored, so unknown cells do not stop the read.
                if (LookupTables.LookupTable028.TryGetValue(name, out index))
                {
                    switch (index)
                    {
                        case 0:
                            WriteResizePage();
                            break;
                        case 1:
                            WriteEnableGrid();
                            break;
                        case 2:
                            WriteDynamicsOff();
                            break;
                        case 3:
                            WriteCtrlAsInput();
                            break;
                        case 4:
                            WritePlaceStyle();
                            break;
                        case 5:
                            WriteRouteStyle();
                            break;
                        case 6:
                            WritePlaceDepth();
                            break;
                        case 7:
                            WritePlowCode();
                            break;
                        case 8:
                            WriteLineJumpCode();
                            break;
                        case 9:
                            WriteLineJumpStyle();
                            break;
                        case 10:
                            WritePageLineJumpDirX();
                            break;
                        case 11:
                            WritePageLineJumpDirY();
                            break;
                        case 12:
                            WriteLineToNodeX();
                            break;
                        case 13:
                            WriteLineToNodeY();
                            break;
                        case 14:
                            WriteBlockSizeX();
                            break;
                        case 15:
                            WriteBlockSizeY();
                            break;
                        case 16:
                            WriteAvenueSizeX();
                            break;
                        case 17:
                            WriteAvenueSizeY();
                            break;
                        case 18:
                            WriteLineToLineX();
                            break;
                        case 19:
                            WriteLineToLineY();
                            break;
                        case 20:
                            WriteLineJumpFactorX();
                            break;
                        case 21:
                            WriteLineJumpFactorY();
                            break;
                        case 22:
                            WriteLineAdjustFrom();
                            break;
                        case 23:
                            WriteLineAdjustTo();
                            break;
                        case 24:
                            WritePlaceFlip();
                            break;
                        case 25:
                            WriteLineRouteExt();
                            break;
                        case 26:
                            WritePageShapeSplit();
                            break;
                        case 27:
                            WriteAvoidPageBreaks();
                            break;
                    }
                }
            }
        }
    }

    protected override void WriteElements()
    {
        // Each call pairs a cell name with the property stored by the next method down the list.
        // The method named for AvoidPageBreaks writes ResizePage under the first name, which
        // ReadElements reads back into ResizePage at index 0. The same one-step offset runs
        // through the whole list, so every name is written from the property it is read into.
        WriteAvoidPageBreaks(StringTable.GetString2(-231441522));
        WriteResizePage(StringTable.GetString2(-231441505));
        WriteEnableGrid(StringTable.GetString2(-231441816));
        WriteDynamicsOff(StringTable.GetString2(-231441798));
        WriteCtrlAsInput(StringTable.GetString2(-231441838));
        WritePlaceStyle(StringTable.GetString2(-231441885));
        WriteRouteStyle(StringTable.GetString2(-231441908));
        WritePlaceDepth(StringTable.GetString2(-231441891));
        WritePlowCode(StringTable.GetString2(-231441684));
        WriteLineJumpCode(StringTable.GetString2(-231441665));
        WriteLineJumpStyle(StringTable.GetString2(-231441717));
        WritePageLineJumpDirX(StringTable.GetString2(-231441710));
        WritePageLineJumpDirY(StringTable.GetString2(-231441735));
        WriteLineToNodeX(StringTable.GetString2(-231441781));
        WriteLineToNodeY(StringTable.GetString2(-231441771));
        WriteBlockSizeX(StringTable.GetString2(-231442074));
        WriteBlockSizeY(StringTable.GetString2(-231442057));
        WriteAvenueSizeX(StringTable.GetString2(-231442111));
        WriteAvenueSizeY(StringTable.GetString2(-231442093));
        WriteLineToLineX(StringTable.GetString2(-231442115));
        WriteLineToLineY(StringTable.GetString2(-231442161));
        WriteLineJumpFactorX(StringTable.GetString2(-231442155));
        WriteLineJumpFactorY(StringTable.GetString2(-231441949));
        WriteLineAdjustFrom(StringTable.GetString2(-231441976));
        WriteLineAdjustTo(StringTable.GetString2(-231441957));
        WritePlaceFlip(StringTable.GetString2(-231442005));
        WriteLineRouteExt(StringTable.GetString2(-231441994));
    }

    protected override void ReadDelete()
    {
        // The current Del value is passed in with the attribute name, and the result replaces it.
        _Layout.Del = abap().eyo(StringTable.GetString2(-231419205), _Layout.Del);
    }

    protected override void WriteDelete()
    {
        // Writes Del under the attribute name ReadDelete uses, going through abaq() rather than
        // abap().
        abaq().snw(StringTable.GetString2(-231419205), _Layout.Del);
    }

    /// <summary>
    /// Query avoid page break.
    /// </summary>
    public void WriteAvoidPageBreaks()
    {
        // Reached from index 27; the property object itself goes to fuq, with no separate value
        // assignment as in the enum-backed reads.
        this.fuq(_Layout.AvoidPageBreaks);
    }

    /// <summary>
    /// Query resize page.
    /// </summary>
    public void WriteResizePage()
    {
        // Reached from index 0; the whole ResizePage object is passed to fuq.
        this.fuq(_Layout.ResizePage);
    }

    /// <summary>
    /// Query enable grid. 
    /// </summary>
    public void WriteEnableGrid()
    {
        // Reached from index 1; EnableGrid is handed to fuq as is.
        this.fuq(_Layout.EnableGrid);
    }
    /// <summary>
    /// Query dynamic off.
    /// </summary>
    public void WriteDynamicsOff()
    {
        // Reached from index 2; DynamicsOff is handed to fuq as is.
        this.fuq(_Layout.DynamicsOff);
    }

    /// <summary>
    /// Query ctrl as input.
    /// </summary>
    public void WriteCtrlAsInput()
    {
        // Reached from index 3; CtrlAsInput is handed to fuq as is.
        this.fuq(_Layout.CtrlAsInput);
    }

    /// <summary>
    /// Query place style.
    /// </summary>
    public void WritePlaceStyle()
    {
        // Reached from index 4; Ufe is handed to fuq first, and only then is the enum value read.
        this.fuq(_Layout.PlaceStyle.Ufe);
        // The int from abap().eyv() is cast to the enum. A C# enum cast accepts any int, so a
        // number with no defined member is stored unchanged.
        _Layout.PlaceStyle.Value = (PlaceStyleValue)abap().eyv();
    }

    /// <summary>
    ///  Query route style.
    /// </summary>
    public void WriteRouteStyle()
    {
        // Index 5; same two-step read as PlaceStyle, with the int cast to RouteStyleValue.
        this.fuq(_Layout.RouteStyle.Ufe);
        _Layout.RouteStyle.Value = (RouteStyleValue)abap().eyv();
    }

    /// <summary>
    /// Query place depth.
    /// </summary>
    public void WritePlaceDepth()
    {
        // Index 6; Ufe goes to fuq, then eyv's int becomes a PlaceDepthValue.
        this.fuq(_Layout.PlaceDepth.Ufe);
        _Layout.PlaceDepth.Value = (PlaceDepthValue)abap().eyv();
    }

    /// <summary>
    /// Query plow code.
    /// </summary>
    public void WritePlowCode()
    {
        // Index 7; PlowCode has no enum part and is handed to fuq whole.
        this.fuq(_Layout.PlowCode);
    }

    /// <summary>
    /// Query line jump code.
    /// </summary>
    public void WriteLineJumpCode()
    {
        // Index 8; Ufe goes to fuq, then eyv's int becomes a LineJumpCodeValue.
        this.fuq(_Layout.LineJumpCode.Ufe);
        _Layout.LineJumpCode.Value = (LineJumpCodeValue)abap().eyv();
    }

    /// <summary>
    /// Query line jump style.
    /// </summary>
    public void WriteLineJumpStyle()
    {
        // Index 9; Ufe goes to fuq, then eyv's int becomes a LineJumpStyleValue.
        this.fuq(_Layout.LineJumpStyle.Ufe);
        _Layout.LineJumpStyle.Value = (LineJumpStyleValue)abap().eyv();
    }

    /// <summary>
    /// Query page line jump dirx.
    /// </summary>
    public void WritePageLineJumpDirX()
    {
        // Index 10; Ufe goes to fuq, then eyv's int becomes a PageLineJumpDirXValue.
        this.fuq(_Layout.PageLineJumpDirX.Ufe);
        _Layout.PageLineJumpDirX.Value = (PageLineJumpDirXValue)abap().eyv();
    }

    /// <summary>
    /// Query page line jump diry.
    /// </summary>
    public void WritePageLineJumpDirY()
    {
        // Index 11; same pattern for the Y direction, cast to PageLineJumpDirYValue.
        this.fuq(_Layout.PageLineJumpDirY.Ufe);
        _Layout.PageLineJumpDirY.Value = (PageLineJumpDirYValue)abap().eyv();
    }
    /// <summary>
    /// Query line to node x.
    /// </summary>
    public void WriteLineToNodeX()
    {
        // Index 12; LineToNodeX is handed to fuq whole.
        this.fuq(_Layout.LineToNodeX);
    }

    /// <summary>
    /// Query line to node y.
    /// </summary>
    public void WriteLineToNodeY()
    {
        // Index 13; LineToNodeY is handed to fuq whole.
        this.fuq(_Layout.LineToNodeY);
    }

    /// <summary>
    /// Query block size x.
    /// </summary>
    public void WriteBlockSizeX()
    {
        // Index 14; BlockSizeX is handed to fuq whole.
        this.fuq(_Layout.BlockSizeX);
    }

    /// <summary>
    /// Query block size y.
    /// </summary>
    public void WriteBlockSizeY()
    {
        // Index 15; BlockSizeY is handed to fuq whole.
        this.fuq(_Layout.BlockSizeY);
    }

    /// <summary>
    /// Query avenue size x.
    /// </summary>
    public void WriteAvenueSizeX()
    {
        // Index 16; AvenueSizeX is handed to fuq whole.
        this.fuq(_Layout.AvenueSizeX);
    }

    /// <summary>
    /// Query avenue size y.
    /// </summary>
    public void WriteAvenueSizeY()
    {
        // Index 17; AvenueSizeY is handed to fuq whole.
        this.fuq(_Layout.AvenueSizeY);
    }

    /// <summary>
    /// Query line to line x.
    /// </summary>
    public void WriteLineToLineX()
    {
        // Index 18; LineToLineX is handed to fuq whole.
        this.fuq(_Layout.LineToLineX);
    }

    /// <summary>
    /// Query line to line y.
    /// </summary>
    public void WriteLineToLineY()
    {
        // Index 19; LineToLineY is handed to fuq whole.
        this.fuq(_Layout.LineToLineY);
    }
    /// <summary>
    /// Query line jump factorx.
    /// </summary>
    public void WriteLineJumpFactorX()
    {
        // Index 20; LineJumpFactorX is handed to fuq whole.
        this.fuq(_Layout.LineJumpFactorX);
    }

    /// <summary>
    /// Query line jump factory.
    /// </summary>
    public void WriteLineJumpFactorY()
    {
        // Index 21; LineJumpFactorY is handed to fuq whole.
        this.fuq(_Layout.LineJumpFactorY);
    }

    /// <summary>
    /// Query line adjust from.
    /// </summary>
    public void WriteLineAdjustFrom()
    {
        // Index 22; Ufe goes to fuq, then eyv's int becomes a LineAdjustFromValue.
        this.fuq(_Layout.LineAdjustFrom.Ufe);
        _Layout.LineAdjustFrom.Value = (LineAdjustFromValue)abap().eyv();
    }

    /// <summary>
    /// Query line adjust to.
    /// </summary>
    public void WriteLineAdjustTo()
    {
        // Index 23; Ufe goes to fuq, then eyv's int becomes a LineAdjustToValue.
        this.fuq(_Layout.LineAdjustTo.Ufe);
        _Layout.LineAdjustTo.Value = (LineAdjustToValue)abap().eyv();
    }

    /// <summary>
    /// Query place flip.
    /// </summary>
    public void WritePlaceFlip()
    {
        // Index 24; Ufe goes to fuq, then eyv's int becomes a PlaceFlipValue.
        this.fuq(_Layout.PlaceFlip.Ufe);
        _Layout.PlaceFlip.Value = (PlaceFlipValue)abap().eyv();
    }

    /// <summary>
    /// Query line route ext.
    /// </summary>
    public void WriteLineRouteExt()
    {
        // Index 25; Ufe goes to fuq, then eyv's int becomes a LineRouteExtValue.
        this.fuq(_Layout.LineRouteExt.Ufe);
        _Layout.LineRouteExt.Value = (LineRouteExtValue)abap().eyv();
    }

    /// <summary>
    /// Query page shape split.
    /// </summary>
    public void WritePageShapeSplit()
    {
        // Index 26; PageShapeSplit is handed to fuq whole.
        this.fuq(_Layout.PageShapeSplit);
    }

    /// <summary>
    /// Write resize page.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteAvoidPageBreaks(string v)
    {

        // Writes ResizePage under v; WriteElements passes the first cell name here.
        this.fuq(v, _Layout.ResizePage);

    }

    /// <summary>
    /// Write enable grid.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteResizePage(string v)
    {

        // Writes EnableGrid under v, the second name in WriteElements.
        this.fuq(v, _Layout.EnableGrid);

    }

    /// <summary>
    /// Write dynamics off.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteEnableGrid(string v)
    {

        // Writes DynamicsOff under v, the third name.
        this.fuq(v, _Layout.DynamicsOff);

    }
    /// <summary>
    /// Write ctrl as input.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteDynamicsOff(string v)
    {

        // Writes CtrlAsInput under v, the fourth name.
        this.fuq(v, _Layout.CtrlAsInput);

    }

    /// <summary>
    /// Write place style.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteCtrlAsInput(string v)
    {

        // Writes PlaceStyle's Ufe together with its enum value as an int, the reverse of the cast
        // in the parameterless WritePlaceStyle.
        this.fuq(v, _Layout.PlaceStyle.Ufe, (int)_Layout.PlaceStyle.Value);
    }

    /// <summary>
    /// Write route style.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePlaceStyle(string v)
    {

        // Writes RouteStyle's Ufe and its enum value as an int.
        this.fuq(v, _Layout.RouteStyle.Ufe, (int)_Layout.RouteStyle.Value);

    }

    /// <summary>
    /// Write place depth.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteRouteStyle(string v)
    {

        // Writes PlaceDepth's Ufe and its enum value as an int.
        this.fuq(v, _Layout.PlaceDepth.Ufe, (int)_Layout.PlaceDepth.Value);

    }

    /// <summary>
    /// Write plow code.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePlaceDepth(string v)
    {

        // Writes PlowCode under v; no separate enum value is involved.
        this.fuq(v, _Layout.PlowCode);

    }

    /// <summary>
    /// Write line jump code.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePlowCode(string v)
    {

        // Writes LineJumpCode's Ufe and its enum value as an int.
        this.fuq(v, _Layout.LineJumpCode.Ufe, (int)_Layout.LineJumpCode.Value);

    }

    /// <summary>
    /// Write line jump style.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineJumpCode(string v)
    {

        // Writes LineJumpStyle's Ufe and its enum value as an int.
        this.fuq(v, _Layout.LineJumpStyle.Ufe, (int)_Layout.LineJumpStyle.Value);

    }

    /// <summary>
    /// Write page line jump dirx.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineJumpStyle(string v)
    {

        // Writes PageLineJumpDirX's Ufe and its enum value as an int.
        this.fuq(v, _Layout.PageLineJumpDirX.Ufe, (int)_Layout.PageLineJumpDirX.Value);

    }

    /// <summary>
    /// Write page line jump diry.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePageLineJumpDirX(string v)
    {

        // Writes PageLineJumpDirY's Ufe and its enum value as an int.
        this.fuq(v, _Layout.PageLineJumpDirY.Ufe, (int)_Layout.PageLineJumpDirY.Value);

    }

    /// <summary>
    /// Write line to node x.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePageLineJumpDirY(string v)
    {

        // Writes LineToNodeX under v.
        this.fuq(v, _Layout.LineToNodeX);

    }
    /// <summary>
    /// Write line to node y.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineToNodeX(string v)
    {

        // Writes LineToNodeY under v.
        this.fuq(v, _Layout.LineToNodeY);

    }

    /// <summary>
    /// Write block size x.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineToNodeY(string v)
    {

        // Writes BlockSizeX under v.
        this.fuq(v, _Layout.BlockSizeX);

    }

    /// <summary>
    /// Write block size y.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteBlockSizeX(string v)
    {

        // Writes BlockSizeY under v.
        this.fuq(v, _Layout.BlockSizeY);

    }

    /// <summary>
    /// Write avenue size x.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteBlockSizeY(string v)
    {

        // Writes AvenueSizeX under v.
        this.fuq(v, _Layout.AvenueSizeX);

    }

    /// <summary>
    /// Write avenue size y.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteAvenueSizeX(string v)
    {

        // Writes AvenueSizeY under v.
        this.fuq(v, _Layout.AvenueSizeY);

    }

    /// <summary>
    /// Write line to line x.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteAvenueSizeY(string v)
    {

        // Writes LineToLineX under v.
        this.fuq(v, _Layout.LineToLineX);

    }

    /// <summary>
    /// Write line to line y.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineToLineX(string v)
    {

        // Writes LineToLineY under v.
        this.fuq(v, _Layout.LineToLineY);

    }

    /// <summary>
    /// Write line jump factorx.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineToLineY(string v)
    {

        // Writes LineJumpFactorX under v.
        this.fuq(v, _Layout.LineJumpFactorX);

    }
    /// <summary>
    /// Write line jump factory.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineJumpFactorX(string v)
    {

        // Writes LineJumpFactorY under v.
        this.fuq(v, _Layout.LineJumpFactorY);

    }

    /// <summary>
    /// Write line adjust from.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineJumpFactorY(string v)
    {

        // Writes LineAdjustFrom's Ufe and its enum value as an int.
        this.fuq(v, _Layout.LineAdjustFrom.Ufe, (int)_Layout.LineAdjustFrom.Value);

    }

    /// <summary>
    /// Write line adjust to.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineAdjustFrom(string v)
    {

        // Writes LineAdjustTo's Ufe and its enum value as an int.
        this.fuq(v, _Layout.LineAdjustTo.Ufe, (int)_Layout.LineAdjustTo.Value);

    }

    /// <summary>
    /// Write place flip.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineAdjustTo(string v)
    {

        // Writes PlaceFlip's Ufe and its enum value as an int.
        this.fuq(v, _Layout.PlaceFlip.Ufe, (int)_Layout.PlaceFlip.Value);

    }

    /// <summary>
    /// Write line route ext.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WritePlaceFlip(string v)
    {

        // Writes LineRouteExt's Ufe and its enum value as an int.
        this.fuq(v, _Layout.LineRouteExt.Ufe, (int)_Layout.LineRouteExt.Value);

    }

    /// <summary>
    /// Write page shape split.
    /// </summary>
    /// <param name="v">Cell name</param>
    public void WriteLineRouteExt(string v)
    {

        // Writes PageShapeSplit under the last name WriteElements passes.
        this.fuq(v, _Layout.PageShapeSplit);

    }
}
