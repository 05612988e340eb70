/*
 * Holds the page-layout values read from an ODS document and applies them to a worksheet
 * PageSetup. The layout fields are filled in first and start from the defaults below. ToPaperSize
 * then picks a paper size from PageWidth and PageHeight. ToPageSetup copies scaling, paper,
 * orientation, margins, print flags and the page background across. It uses the zip archive to
 * load a background image when the image is stored in the package.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Ods.DataInfo
{
    class ODSDataPagelayout
    {
        /// <summary>
        /// 原始信息
        /// </summary>
        internal string Name;

        /// <summary>
        /// Default kept only until ToPaperSize replaces it with a size matched from PageWidth and
        /// PageHeight.
        /// </summary>
        internal PaperSizeType PaperSize = PaperSizeType.PaperA4;
        internal double PageWidth;
        internal double PageHeight;
        internal PageOrientationType Orientation = PageOrientationType.Portrait;

        internal double TopMargin = 0.7874;
        internal double LeftMargin = 0.7874;
        internal double BottomMargin = 0.7874;
        internal double RightMargin = 0.7874;

        internal double HeaderMargin = 0.2953;
        internal double FooterMargin = 0.2953;
        internal double HeaderSpacing = 0.0984;
        internal double FooterSpacing = 0.0984;

        internal int NumFormat;

        /// <summary>
        /// Copied to FirstPageNumber only when IsAutoFirstPage is false.
        /// </summary>
        internal int FirstPage = -1;

        internal bool IsAutoFirstPage = true;

        /// <summary>
        /// Selects the scaling mode: true applies Scale as a zoom, false applies the two FitToPages
        /// values instead.
        /// </summary>
        internal bool IsPercent = true;

        // 缩放按此处理
        internal double Scale = 100;

        /// <summary>
        /// Truncated to int when copied, so a fractional count such as 1.5 becomes 1.
        /// </summary>
        internal double FitToPagesTall = 0;
        internal double FitToPagesWide = 0;

        internal PrintOrderType Order = PrintOrderType.DownThenOver;

        internal bool CenterHorizontally;
        internal bool CenterVertically;

        internal bool PrintHeadings;
        internal bool PrintGridlines;

        internal bool Draft;
        internal bool PrintComments;

        // page background
        internal string backgroundColor;

        // back image
        internal string backgroundImageRef;
        internal string backgroundLinkType;
        internal string backgroundImageActuate;
        internal string backgroundImagePosition;
        internal string backgroundImageRepeat;

        // 纸张大小微转换
        internal void ToPaperSize()
        {
            // In landscape the stored height is passed first, so the helper gets the two sides in
            // swapped order.
            if (this.Orientation == PageOrientationType.Landscape)
            {
                this.PaperSize = PageHelper.ToPaperSize(this.PageHeight, this.PageWidth);
            }
            else
            {
                this.PaperSize = PageHelper.ToPaperSize(this.PageWidth,this.PageHeight);
            }
        }

        internal void ToPageSetup(ZipFile zipFile, PageSetup pageSetup)
        {
            if (this.IsPercent)
            {
                // A scale outside 10 to 400 is skipped, which leaves the PageSetup's existing zoom
                // unchanged.
                if (this.Scale >= 10 && this.Scale <= 400)
                {
                    pageSetup.Zoom = (int)this.Scale;
                }
            }
            else
            {
                pageSetup.FitToPagesWide = (int)this.FitToPagesWide;
                pageSetup.FitToPagesTall = (int)this.FitToPagesTall;
            }
            pageSetup.PaperSize = this.PaperSize;
            pageSetup.Orientation = this.Orientation;
            pageSetup.Order = this.Order;
            pageSetup.CenterHorizontally = this.CenterHorizontally;
            pageSetup.CenterVertically = this.CenterVertically;
            pageSetup.LeftMarginInch = this.LeftMargin;
            pageSetup.RightMarginInch = this.RightMargin;
            // The header sits inside the top margin: with the defaults the header margin is 0.7874
            // + 0.0984 = 0.8858.
            pageSetup.HeaderMarginInch = this.TopMargin + this.HeaderSpacing;
            pageSetup.FooterMarginInch = this.BottomMargin + this.FooterSpacing;
            // The body starts below the header area: with the defaults the top margin is 0.7874 +
            // 0.2953 = 1.0827. The bottom and footer pair is derived the same way.
            pageSetup.TopMarginInch = this.TopMargin + this.HeaderMargin;
            pageSetup.BottomMarginInch = this.BottomMargin + this.FooterMargin;
            pageSetup.PrintDraft = this.Draft;
            if (!this.IsAutoFirstPage)
                pageSetup.FirstPageNumber = this.FirstPage;
            pageSetup.PrintComments = this.PrintComments ? PrintCommentsType.PrintInPlace : PrintCommentsType.PrintNoComments;
            pageSetup.PrintGridlines = this.PrintGridlines;
            pageSetup.PrintHeadings = this.PrintHeadings;

            // background
            
            if (this.backgroundImageRef != null)
            {
               // An image reference takes precedence, and a background colour is applied only when
               // no image reference is set.
               OdsPageBackground pgb = pageSetup.ODSPageBackground;
                ZipEntry zipEntry = zipFile.GetEntry(this.backgroundImageRef);
                // A reference with no matching entry in the archive is kept as an external file
                // name rather than as loaded image data.
                if (zipEntry == null)
                {
                    string fileName = this.backgroundImageRef;
                    if (fileName.StartsWith("file:///"))
                    {
                        fileName = fileName.Substring("file:///".Length);
                    }
                    pgb._FileName = fileName;
                }
                else
                {
                    // The entry exists in the package, so its bytes are read from the archive into
                    // the background.
                    pgb._ImageData = ODSShapesReader.GetOleObject(zipFile,this.backgroundImageRef, false);
                }
                pgb._Type = OdsPageBackgroundType.Graphic;
                // Both mappings fall back to a default when the attribute is missing or its value
                // is not recognised.
                pgb._graphicType = ToGraphicType(this.backgroundImageRepeat);
                pgb._graphicPositionType = ToGraphicPositionType(this.backgroundImagePosition);
                pgb.LinkType = this.backgroundLinkType;
                pgb.Actuate = this.backgroundImageActuate;
            }
            else if(this.backgroundColor != null)
            {
                // Only reached when no image reference was given.
                pageSetup.ODSPageBackground._Type = OdsPageBackgroundType.Color;
                pageSetup.ODSPageBackground._color = ODSHelper.ParseColor(this.backgroundColor);
            }

        }

        internal OdsPageBackgroundGraphicType ToGraphicType(string type)
        {
            // A missing repeat value is treated as tiling.
            if (type == null) return OdsPageBackgroundGraphicType.Tile;
            switch (type)
            {
                // Maps "no-repeat" to a single positioned image and "stretch" to filling the area.
                // Any other value falls through to Tile.
                case "no-repeat": return OdsPageBackgroundGraphicType.Position;
                case "stretch": return OdsPageBackgroundGraphicType.Area;
            }
            return OdsPageBackgroundGraphicType.Tile;
        }

        internal OdsPageBackgroundGraphicPositionType ToGraphicPositionType(string type)
        {
            switch (type)
            {
                case "top left": return OdsPageBackgroundGraphicPositionType.TopLeft;
                case "top center": return OdsPageBackgroundGraphicPositionType.TopCenter;
                case "top right": return OdsPageBackgroundGraphicPositionType.TopRight;
                case "center left": return OdsPageBackgroundGraphicPositionType.CenterLeft;
                case "center center": return OdsPageBackgroundGraphicPositionType.CenterCenter;
                case "center right": return OdsPageBackgroundGraphicPositionType.CenterRight;
                case "bottom left": return OdsPageBackgroundGraphicPositionType.BottomLeft;
                case "bottom center": return OdsPageBackgroundGraphicPositionType.BottomCenter;
                case "bottom right": return OdsPageBackgroundGraphicPositionType.BottomRight;
            }
            // A null or unrecognised position string, such as "middle", falls back to TopLeft.
            return OdsPageBackgroundGraphicPositionType.TopLeft;
        }

    }
}
