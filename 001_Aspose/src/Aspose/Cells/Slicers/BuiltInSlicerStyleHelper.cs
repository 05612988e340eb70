using Aspose.Cells.Tables;
using System.Drawing;
using Aspose.Cells.OpenXML;

#if !AC_SOLVORIXORENODLL || !AC_ASPOSENORESOURCES
   


using System.IO.Compression;
namespace Aspose.Cells.Slicers
{
    /// <summary>
    /// Built-in slicer styles helper.
    /// </summary>
    internal class BuiltInSlicerStyleHelper
    {
        #region SlicerStyleLight1

        internal static SlicerStyle CreateSlicerStyleLight1(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight1", sheets.SlicerStyles);
       
        //Whole table
            Style style = null;
            style = new Style(sheets); 
        style.SetColor(0, ColorType.Theme, 1, 0.0);
        style.BackgroundColor = System.Drawing.Color.White;
        style.SetReadBorder(3,"thin", ColorType.Theme, 4, 0.0);
        style.SetReadBorder(4,"thin", ColorType.Theme, 4, 0.0);
        style.SetReadBorder(5,"thin", ColorType.Theme, 4, 0.0);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

//Header Row
      style = new Style(sheets);
        style.Font.IsBold= true;
        style.SetColor(0, ColorType.Theme, 1, 0.0);
        style.SetReadBorder(0,"thin", ColorType.Theme, 4, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);
 
//UnSelectedItemWithData
      style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        style.Pattern=BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);
  
//UnSelectedItemWithNoData
      style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
        style.Pattern=BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);
  
//SelectedItemWithData
      style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
        style.Pattern=BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);
  
//SelectedItemWithNoData
      style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
        style.Pattern=BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 4, 0.7999816888943144);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);
  
        DataCellGradientFill fill = new DataCellGradientFill();
        fill.Degree=90;
        fill.Positions=new double[2];
            fill.Colors = new InternalColor[2];
        fill.Positions[0]=0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
        fill.Positions[1]=1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

                //HoveredUnselectedItemWithData
        style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);
  
                //HoveredSelectedItemWithData
        style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);
  
                //HoveredUnselectedItemWithNoData
        style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);
  
                //HoveredSelectedItemWithNoData
        style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
        style.SetReadBorder(3,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(4,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(5,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
        style.SetReadBorder(0,"thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion


        #region SlicerStyleLight2

        internal static SlicerStyle CreateSlicerStyleLight2(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight2", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 5, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleLight3

        internal static SlicerStyle CreateSlicerStyleLight3(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight3", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 6, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }
        #endregion


        #region SlicerStyleLight4

        internal static SlicerStyle CreateSlicerStyleLight4(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight4", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 7, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleLight5

        internal static SlicerStyle CreateSlicerStyleLight5(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight5", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 8, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleLight6

        internal static SlicerStyle CreateSlicerStyleLight6(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleLight6", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 255, 255, 255).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.7999816888943144);
            style.SetColor(2, ColorType.Theme, 9, 0.7999816888943144);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion


        #region SlicerStyleOther1

        internal static SlicerStyle CreateSlicerStyleOther1(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleOther1", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 0, -0.499984740745262);
            style.SetReadBorder(4, "thin", ColorType.Theme, 0, -0.499984740745262);
            style.SetReadBorder(5, "thin", ColorType.Theme, 0, -0.499984740745262);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.499984740745262);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 0, -0.3499862666707358);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0);
            style.SetColor(2, ColorType.Theme, 0, 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, 0);
            style.SetColor(2, ColorType.Theme, 0, 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.249977111117893);
            style.SetColor(2, ColorType.Theme, 0, -0.249977111117893);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 0, -0.1499984740745262);
            style.SetColor(2, ColorType.Theme, 0, -0.1499984740745262);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleOther2

        internal static SlicerStyle CreateSlicerStyleOther2(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleOther2", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 79, 129, 189).ToArgb(), 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false, ColorType.RGB, Color.FromArgb(255, 232, 235, 238).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false, ColorType.RGB, Color.FromArgb(255, 248, 248, 250).ToArgb());
            fill.Colors[1] = CHColor1;
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 242, 244, 246).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 254, 254, 254).ToArgb()); fill.Colors[1] = CHColor1;
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 224, 224, 224).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 163, 187, 223).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 202, 222, 246).ToArgb());
            fill.Colors[1] = CHColor1;
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 130, 130, 130).ToArgb(), 0);
            fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 209, 224, 245).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 233, 242, 251).ToArgb());
            fill.Colors[1] = CHColor1;
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 204, 204, 204).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 244).ToArgb()); fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion


        #region SlicerStyleDark1

        internal static SlicerStyle CreateSlicerStyleDark1(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark1", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0);
            style.SetColor(2, ColorType.Theme, 4, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 4, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 4, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 4, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 4, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion


        #region SlicerStyleDark2

        internal static SlicerStyle CreateSlicerStyleDark2(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark2", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0);
            style.SetColor(2, ColorType.Theme, 5, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 5, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 5, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 5, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 5, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleDark3

        internal static SlicerStyle CreateSlicerStyleDark3(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark3", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0);
            style.SetColor(2, ColorType.Theme, 6, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 6, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 6, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 6, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 6, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion


        #region SlicerStyleDark4

        internal static SlicerStyle CreateSlicerStyleDark4(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark4", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0);
            style.SetColor(2, ColorType.Theme, 7, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 7, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 7, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 7, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 7, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleDark5

        internal static SlicerStyle CreateSlicerStyleDark5(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark5", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0);
            style.SetColor(2, ColorType.Theme, 8, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 8, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 8, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 8, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 8, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }

        #endregion

        #region SlicerStyleDark6
        internal static SlicerStyle CreateSlicerStyleDark6(WorksheetCollection sheets)
        {
            SlicerStyle uSlicerStyle = new SlicerStyle(sheets.TableStyles, "SlicerStyleDark6", sheets.SlicerStyles);

            //Whole table
            Style style = null;
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.BackgroundColor = System.Drawing.Color.White;
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            uSlicerStyle.Add(TableStyleElementType.WholeTable, 1, style);

            //Header Row
            style = new Style(sheets);
            style.Font.IsBold = true;
            style.SetColor(0, ColorType.Theme, 1, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            uSlicerStyle.Add(TableStyleElementType.HeaderRow, 1, style);

            //UnSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 192, 192, 192).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithData, style);

            //UnSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 149, 149, 149).ToArgb(), 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetColor(2, ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 223, 223, 223).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.UnselectedItemWithNoData, style);

            //SelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 0, 0);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0);
            style.SetColor(2, ColorType.Theme, 9, 0);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.0);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithData, style);

            //SelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.Theme, 9, -0.249977111117893);
            style.Pattern = BackgroundType.Solid;
            style.SetColor(1, ColorType.Theme, 9, 0.5999938962981048);
            style.SetColor(2, ColorType.Theme, 9, 0.5999938962981048);
            style.SetReadBorder(3, "thin", ColorType.Theme, 9, 0.5999938962981048);
            style.SetReadBorder(4, "thin", ColorType.Theme, 9, 0.5999938962981048);
            style.SetReadBorder(5, "thin", ColorType.Theme, 9, 0.5999938962981048);
            style.SetReadBorder(0, "thin", ColorType.Theme, 9, 0.5999938962981048);
            uSlicerStyle.Add(SlicerStyleElementType.SelectedItemWithNoData, style);

            DataCellGradientFill fill = new DataCellGradientFill();
            fill.Degree = 90;
            fill.Positions = new double[2];
            fill.Colors = new InternalColor[2];
            fill.Positions[0] = 0;
            InternalColor CHColor = new InternalColor(false);
            CHColor.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 248, 225, 98).ToArgb());
            fill.Colors[0] = CHColor;
            fill.Positions[1] = 1D;
            InternalColor CHColor1 = new InternalColor(false);
            CHColor1.SetInnerColor(ColorType.RGB, Color.FromArgb(255, 252, 247, 224).ToArgb());
            fill.Colors[1] = CHColor1;

            //HoveredUnselectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithData, style);

            //HoveredSelectedItemWithData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithData, style);

            //HoveredUnselectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredUnselectedItemWithNoData, style);

            //HoveredSelectedItemWithNoData
            style = new Style(sheets);
            style.SetColor(0, ColorType.RGB, Color.FromArgb(255, 0, 0, 0).ToArgb(), 0);
            DataCellGradientFill.ToStyleGradientFill(fill, style);
            style.SetReadBorder(3, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(4, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(5, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            style.SetReadBorder(0, "thin", ColorType.RGB, Color.FromArgb(255, 153, 153, 153).ToArgb(), 0.0);
            uSlicerStyle.Add(SlicerStyleElementType.HoveredSelectedItemWithNoData, style);
            return uSlicerStyle;
        }
        #endregion
    }
}
#endif
