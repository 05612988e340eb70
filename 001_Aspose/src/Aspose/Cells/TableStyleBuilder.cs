/*
 * Supplies pivot table element styles for a black-bordered scheme. The constructor sets
 * HeaderRowFirst and calls CreateTableStyle with a StringTable entry. Each override then either
 * returns a Style to the base builder, or builds one Style per StyleKind and passes them to
 * SetElementStyle as a CellStylePair array under a TableStyleElementType. Every SetBorder call
 * uses black RGB with a numeric border index and one of three StringTable entries: -301361009,
 * -301361020 or -301360931.
 */
using System.Drawing;

namespace Aspose.Cells{
internal sealed class TableStyleBuilder : PivotTableStyleBuilder {
 /// <summary>
 /// HeaderRowFirst is set before CreateTableStyle runs.
 /// </summary>
 internal TableStyleBuilder (Aspose.Cells.WorksheetCollection worksheets,Aspose.Cells.Pivot.PivotTable pivotTable):base (worksheets,pivotTable){HeaderRowFirst=true;this.CreateTableStyle(StringTable.GetString(-301173347));}
/// <summary>
/// The kind argument is ignored, and every call returns the black border style built by
/// PivotFormatHelper.
/// </summary>
public Aspose.Cells.Style GetDefaultStyle(StyleKind kind) {return PivotFormatHelper.CreateBlackBorderStyle(Worksheets,StringTable.GetString(-301361009));}
public override void ApplyWholeTableStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable,new CellStylePair[]{new CellStylePair(StyleKind.Whole,GetDefaultStyle(StyleKind.Whole))});}
/// <summary>
/// FirstItem gets a bold font and border 0 using entry -301361020, and OtherItem gets an italic
/// font. Any other kind returns null.
/// </summary>
private Aspose.Cells.Style CreateFirstColumnStyle (StyleKind kind) {
Aspose.Cells.Style style=null;if (kind==StyleKind.FirstItem){style=new Aspose.Cells.Style(Worksheets);style.Font.IsBold=true;style.SetBorder(0,StringTable.GetString(-301361020),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}else if (kind==StyleKind.OtherItem){style=new Aspose.Cells.Style(Worksheets);style.Font.IsItalic=true;}return style;}
public override void ApplyFirstColumnStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn,new CellStylePair[]{new CellStylePair(StyleKind.FirstItem,CreateFirstColumnStyle(StyleKind.FirstItem)),new CellStylePair(StyleKind.OtherItem,CreateFirstColumnStyle(StyleKind.OtherItem))});}
/// <summary>
/// This is only a bold font; HeaderRowStyle adds bottom vertical alignment on top of it.
/// </summary>
public override Aspose.Cells.Style FirstHeaderCellStyle() {return new Aspose.Cells.Style (Worksheets){Font={IsBold=true}};}
public override Aspose.Cells.Style HeaderRowStyle() {return new Aspose.Cells.Style (Worksheets){Font={IsBold=true},VerticalAlignment=Aspose.Cells.TextAlignmentType.Bottom};}
public Aspose.Cells.Style CreateFirstRowSubheadingStyle(StyleKind kind) {return new Aspose.Cells.Style (Worksheets){Font={IsBold=true}};}
/// <summary>
/// The pair's kind depends on whether the first row field is hidden in outline: hidden gives
/// Normal, otherwise Label. The bold style is built the same way in both cases, since its factory
/// ignores kind.
/// </summary>
public override void ApplyFirstRowSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading,new CellStylePair[]{new CellStylePair(IsFieldHiddenInOutline(PivotTable.RowFields,0)?StyleKind.Normal:StyleKind.Label,CreateFirstRowSubheadingStyle(StyleKind.Label))});}
public Aspose.Cells.Style CreateItalicStyle(StyleKind kind) {return new Aspose.Cells.Style (Worksheets){Font={IsItalic=true}};}
/// <summary>
/// Both the Subheading and Data pairs get the same italic style, because CreateItalicStyle ignores
/// kind.
/// </summary>
public override void ApplyLastRowSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading,new CellStylePair[]{new CellStylePair(StyleKind.Subheading,CreateItalicStyle(StyleKind.Normal)),new CellStylePair(StyleKind.Data,CreateItalicStyle(StyleKind.Data))});}
/// <summary>
/// The first subtotal row is bold with borders 5 and 3 from entry -301361009. The second and third
/// rows repeat those borders without bold, so all three must be edited together to stay consistent.
/// </summary>
public override Aspose.Cells.Style FirstSubtotalRowStyle(){
Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets){Font={IsBold=true}};style.SetBorder(5,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);return style;}
public override Aspose.Cells.Style SecondSubtotalRowStyle(){
Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets);style.SetBorder(5,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);return style;}
public override Aspose.Cells.Style ThirdSubtotalRowStyle() {
Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets);style.SetBorder(5,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);return style;}
/// <summary>
/// The grand total row is bold. Border 5 uses entry -301360931, while borders 0 and 3 use
/// -301361009.
/// </summary>
public override Aspose.Cells.Style GrandTotalRowStyle() {
Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets){Font={IsBold=true}};style.SetBorder(5,StringTable.GetString(-301360931),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(0,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);return style;}
public Aspose.Cells.Style CreateFirstSubtotalColumnStyle(StyleKind kind){
// The Title kind gets bold 14-point text, left and bottom alignment, a 90 degree rotation, and the
// VerticalAlignment modify flag. Every other kind falls back to the shared black border style.
if (kind==StyleKind.Title){Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets){Font={IsBold=true,Size=14},HorizontalAlignment=Aspose.Cells.TextAlignmentType.Left,VerticalAlignment=Aspose.Cells.TextAlignmentType.Bottom};style.SetModifyFlag(Aspose.Cells.StyleModifyFlag.VerticalAlignment);style.RotationAngle=90;return style;}return PivotFormatHelper.CreateBlackBorderStyle(Worksheets,StringTable.GetString(-301361009));}
public override void ApplyFirstSubtotalColumnStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn,new CellStylePair[]{new CellStylePair(StyleKind.Title,CreateFirstSubtotalColumnStyle(StyleKind.Title)),new CellStylePair(StyleKind.Normal,CreateFirstSubtotalColumnStyle(StyleKind.Normal))});}
/// <summary>
/// The second and third subtotal columns both use the same black border style as GetDefaultStyle.
/// </summary>
public override Aspose.Cells.Style SecondSubtotalColumnStyle() {return PivotFormatHelper.CreateBlackBorderStyle(Worksheets,StringTable.GetString(-301361009));}
public override Aspose.Cells.Style ThirdSubtotalColumnStyle() {return PivotFormatHelper.CreateBlackBorderStyle(Worksheets,StringTable.GetString(-301361009));}
public Aspose.Cells.Style CreateFirstColumnSubheadingStyle(StyleKind kind){
// Only Title is formatted: bold 14-point text, left and bottom alignment, the modify flag,
// rotation 90 and border 3 from entry -301361020. Other kinds get an empty Style, not null as in
// CreateFirstColumnStyle.
Aspose.Cells.Style style=new Aspose.Cells.Style(Worksheets);if (kind==StyleKind.Title){style.Font.IsBold=true;style.Font.Size=14;style.HorizontalAlignment=Aspose.Cells.TextAlignmentType.Left;style.VerticalAlignment=Aspose.Cells.TextAlignmentType.Bottom;style.SetModifyFlag(Aspose.Cells.StyleModifyFlag.VerticalAlignment);style.RotationAngle=90;style.SetBorder(3,StringTable.GetString(-301361020),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}return style;}
public Aspose.Cells.Style CreateSecondaryColumnStyle(StyleKind kind){
// Title gets only border 3 from entry -301361020. Every other kind gets borders 5, 0, 4 and 3, all
// from entry -301361009.
Aspose.Cells.Style style=new Aspose.Cells.Style(Worksheets);if (kind==StyleKind.Title){style.SetBorder(3,StringTable.GetString(-301361020),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}else {style.SetBorder(5,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(0,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(4,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}return style;}
/// <summary>
/// Only a Title pair is registered for the first column subheading.
/// </summary>
public override void ApplyFirstColumnSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading,new CellStylePair[]{new CellStylePair(StyleKind.Title,CreateFirstColumnSubheadingStyle(StyleKind.Title))});}
public Aspose.Cells.Style CreateSecondColumnSubheadingStyle(StyleKind kind){
// Normal is bold, with border 3 from entry -301360931 and borders 4 and 5 from -301361009. Data
// gets only border 3 from -301360931, and other kinds stay empty.
Aspose.Cells.Style style=new Aspose.Cells.Style(Worksheets);if (kind==StyleKind.Normal){style.Font.IsBold=true;style.SetBorder(3,StringTable.GetString(-301360931),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(4,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(5,StringTable.GetString(-301361009),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}else if (kind==StyleKind.Data){style.SetBorder(3,StringTable.GetString(-301360931),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}return style;}
public override void ApplySecondColumnSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading,new CellStylePair[]{new CellStylePair(StyleKind.Normal,CreateSecondColumnSubheadingStyle(StyleKind.Normal)),new CellStylePair(StyleKind.Data,CreateSecondColumnSubheadingStyle(StyleKind.Data))});}
/// <summary>
/// This reuses the second column subheading factory, so the second and third subheadings always
/// look the same; a change to that factory alters both.
/// </summary>
public override void ApplyThirdColumnSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading,new CellStylePair[]{new CellStylePair(StyleKind.Normal,CreateSecondColumnSubheadingStyle(StyleKind.Normal)),new CellStylePair(StyleKind.Data,CreateSecondColumnSubheadingStyle(StyleKind.Data))});}
public Aspose.Cells.Style CreateLastColumnSubheadingStyle(StyleKind kind) {
// Border 3 depends on the number of column fields: one or none uses entry -301361009, and two or
// more, say 2, use -301360931. Every kind is right-aligned. Normal also gets white text on solid
// black plus border 8 from -301360931.
Aspose.Cells.Style style=new Aspose.Cells.Style(Worksheets);style.SetBorder(3,PivotTable.ColumnFields.Count<=1?StringTable.GetString(-301361009):StringTable.GetString(-301360931),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.HorizontalAlignment=Aspose.Cells.TextAlignmentType.Right;if (kind==StyleKind.Normal){style.Font.Color=System.Drawing.Color.White;style.Pattern=Aspose.Cells.BackgroundType.Solid;style.BackgroundColor=System.Drawing.Color.Black;style.SetBorder(8,StringTable.GetString(-301360931),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);}return style;}
public override void ApplyLastColumnSubheadingStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastColumnSubheading,new CellStylePair[]{new CellStylePair(StyleKind.Normal,CreateLastColumnSubheadingStyle(StyleKind.Normal)),new CellStylePair(StyleKind.Data,CreateLastColumnSubheadingStyle(StyleKind.Data))});}
public Aspose.Cells.Style CreateGrandTotalColumnStyle(StyleKind kind){
// Every kind is left-aligned, with borders 4 and 3 from entry -301361020. Title adds bold 14-point
// text rotated 90 degrees; unlike the title styles above, it sets no vertical alignment and no
// modify flag.
Aspose.Cells.Style style=new Aspose.Cells.Style (Worksheets);style.HorizontalAlignment=Aspose.Cells.TextAlignmentType.Left;style.SetBorder(4,StringTable.GetString(-301361020),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);style.SetBorder(3,StringTable.GetString(-301361020),Aspose.Cells.ColorType.RGB,System.Drawing.Color.Black.ToArgb(),0);if (kind==StyleKind.Title){style.Font.IsBold=true;style.Font.Size=14;style.RotationAngle=90;}return style;}
/// <summary>
/// Title and Normal pairs come from the same factory and differ only in the Title font and
/// rotation.
/// </summary>
public override void ApplyGrandTotalColumnStyle() {SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn,new CellStylePair[]{new CellStylePair(StyleKind.Title,CreateGrandTotalColumnStyle(StyleKind.Title)),new CellStylePair(StyleKind.Normal,CreateGrandTotalColumnStyle(StyleKind.Normal))});}
}}
