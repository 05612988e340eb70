/*
 * Binds each setting of a PageLayout object to a named element, giving each one a load method and
 * a save method, and handles a Del attribute as well. The constructor passes pageLayout.xjh() and
 * the asw helper to the base class ir and keeps the PageLayout for the per-element methods.
 * FillKeyFunc fills a table, reached through usc(), that pairs each element name with its two
 * methods. Load methods take no arguments and work through esa and usa(). Save methods receive the
 * element name and pass it, with the stored value, to an esa overload.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal class PageLayoutMapperXML : ir
    {


        /// <summary>
        /// The layout that every load method fills and every save method reads; it is set once, in
        /// the constructor.
        /// </summary>
        private PageLayout m_PageLayout;

        /// <summary>
        /// The ir constructor receives pageLayout.xjh(), not the layout itself, so a null
        /// pageLayout fails with a NullReferenceException before this body runs.
        /// </summary>
        public PageLayoutMapperXML(PageLayout pageLayout, asw xmlHelper)
            : base(pageLayout.xjh(), xmlHelper)
        {
            this.m_PageLayout = pageLayout;
        }

        #region OverridedMethods
        /// <summary>
        /// Each call registers one element name with a two-entry bbh array, load method first and
        /// save method second; for example, "ResizePage" gets LoadResizePage and then
        /// SaveResizePage. nameof turns each method into its name string, so renaming a method
        /// keeps its entry in step. The key literals are not tied to anything, and a rename leaves
        /// them unchanged. A new setting needs a new line here plus both methods. The v14 subclass
        /// calls this method and then appends its own key, so these entries come first.
        /// </summary>
        protected override void FillKeyFunc()
        {
            this.usc().lro("ResizePage", new bbh[] { new bbh(this, nameof(LoadResizePage)), new bbh(this, nameof(SaveResizePage)) });
            this.usc().lro("EnableGrid", new bbh[] { new bbh(this, nameof(LoadEnableGrid)), new bbh(this, nameof(SaveEnableGrid)) });
            this.usc().lro("DynamicsOff", new bbh[] { new bbh(this, nameof(LoadDynamicsOff)), new bbh(this, nameof(SaveDynamicsOff)) });
            this.usc().lro("CtrlAsInput", new bbh[] { new bbh(this, nameof(LoadCtrlAsInput)), new bbh(this, nameof(SaveCtrlAsInput)) });
            this.usc().lro("PlaceStyle", new bbh[] { new bbh(this, nameof(LoadPlaceStyle)), new bbh(this, nameof(SavePlaceStyle)) });
            this.usc().lro("RouteStyle", new bbh[] { new bbh(this, nameof(LoadRouteStyle)), new bbh(this, nameof(SaveRouteStyle)) });
            this.usc().lro("PlaceDepth", new bbh[] { new bbh(this, nameof(LoadPlaceDepth)), new bbh(this, nameof(SavePlaceDepth)) });
            this.usc().lro("PlowCode", new bbh[] { new bbh(this, nameof(LoadPlowCode)), new bbh(this, nameof(SavePlowCode)) });
            this.usc().lro("LineJumpCode", new bbh[] { new bbh(this, nameof(LoadLineJumpCode)), new bbh(this, nameof(SaveLineJumpCode)) });
            this.usc().lro("LineJumpStyle", new bbh[] { new bbh(this, nameof(LoadLineJumpStyle)), new bbh(this, nameof(SaveLineJumpStyle)) });
            this.usc().lro("PageLineJumpDirX", new bbh[] { new bbh(this, nameof(LoadPageLineJumpDirX)), new bbh(this, nameof(SavePageLineJumpDirX)) });
            this.usc().lro("PageLineJumpDirY", new bbh[] { new bbh(this, nameof(LoadPageLineJumpDirY)), new bbh(this, nameof(SavePageLineJumpDirY)) });
            this.usc().lro("LineToNodeX", new bbh[] { new bbh(this, nameof(LoadLineToNodeX)), new bbh(this, nameof(SaveLineToNodeX)) });
            this.usc().lro("LineToNodeY", new bbh[] { new bbh(this, nameof(LoadLineToNodeY)), new bbh(this, nameof(SaveLineToNodeY)) });
            this.usc().lro("BlockSizeX", new bbh[] { new bbh(this, nameof(LoadBlockSizeX)), new bbh(this, nameof(SaveBlockSizeX)) });
            this.usc().lro("BlockSizeY", new bbh[] { new bbh(this, nameof(LoadBlockSizeY)), new bbh(this, nameof(SaveBlockSizeY)) });
            this.usc().lro("AvenueSizeX", new bbh[] { new bbh(this, nameof(LoadAvenueSizeX)), new bbh(this, nameof(SaveAvenueSizeX)) });
            this.usc().lro("AvenueSizeY", new bbh[] { new bbh(this, nameof(LoadAvenueSizeY)), new bbh(this, nameof(SaveAvenueSizeY)) });
            this.usc().lro("LineToLineX", new bbh[] { new bbh(this, nameof(LoadLineToLineX)), new bbh(this, nameof(SaveLineToLineX)) });
            this.usc().lro("LineToLineY", new bbh[] { new bbh(this, nameof(LoadLineToLineY)), new bbh(this, nameof(SaveLineToLineY)) });
            this.usc().lro("LineJumpFactorX", new bbh[] { new bbh(this, nameof(LoadLineJumpFactorX)), new bbh(this, nameof(SaveLineJumpFactorX)) });
            this.usc().lro("LineJumpFactorY", new bbh[] { new bbh(this, nameof(LoadLineJumpFactorY)), new bbh(this, nameof(SaveLineJumpFactorY)) });
            this.usc().lro("LineAdjustFrom", new bbh[] { new bbh(this, nameof(LoadLineAdjustFrom)), new bbh(this, nameof(SaveLineAdjustFrom)) });
            this.usc().lro("LineAdjustTo", new bbh[] { new bbh(this, nameof(LoadLineAdjustTo)), new bbh(this, nameof(SaveLineAdjustTo)) });
            this.usc().lro("PlaceFlip", new bbh[] { new bbh(this, nameof(LoadPlaceFlip)), new bbh(this, nameof(SavePlaceFlip)) });
            this.usc().lro("LineRouteExt", new bbh[] { new bbh(this, nameof(LoadLineRouteExt)), new bbh(this, nameof(SaveLineRouteExt)) });
            this.usc().lro("PageShapeSplit", new bbh[] { new bbh(this, nameof(LoadPageShapeSplit)), new bbh(this, nameof(SavePageShapeSplit)) });
        }
        #endregion
        #region Overrides
        protected override void ReadAttributes()
        {
            // Del is assigned from usa().sgb, which receives both the attribute name and the
            // layout's current Del value.
            this.m_PageLayout.Del = usa().sgb("Del", this.m_PageLayout.Del);
        }
        protected override void SaveAttributes()
        {
            // Writes Del under the same name that ReadAttributes looks for, so renaming the
            // attribute means changing both places.
            usb().uuh("Del", this.m_PageLayout.Del);
        }
        #endregion
        #region Load methods
        /// <summary>
        /// Plain cells pass the PageLayout member straight to esa with no further step. The same
        /// shape repeats for EnableGrid, DynamicsOff, CtrlAsInput, PlowCode, the size, spacing and
        /// factor pairs, and PageShapeSplit.
        /// </summary>
        public void LoadResizePage()
        {
            this.esa(this.m_PageLayout.ResizePage);
        }
        public void LoadEnableGrid()
        {
            this.esa(this.m_PageLayout.EnableGrid);
        }
        public void LoadDynamicsOff()
        {
            this.esa(this.m_PageLayout.DynamicsOff);
        }
        public void LoadCtrlAsInput()
        {
            this.esa(this.m_PageLayout.CtrlAsInput);
        }
        /// <summary>
        /// Enum-valued settings take two steps in this order. esa works on the Ufe member first,
        /// and only afterwards is an integer read from usa().sgi() and cast to PlaceStyleValue. For
        /// example, a read of 3 stores (PlaceStyleValue)3. A C# cast to an enum does not check that
        /// the number is a defined member, so any integer is stored as it is.
        /// </summary>
        public void LoadPlaceStyle()
        {
            this.esa(this.m_PageLayout.PlaceStyle.Ufe);
            this.m_PageLayout.PlaceStyle.Value = (PlaceStyleValue)usa().sgi();
        }
        public void LoadRouteStyle()
        {
            // Same two-step order as LoadPlaceStyle, ending in a RouteStyleValue.
            this.esa(this.m_PageLayout.RouteStyle.Ufe);
            this.m_PageLayout.RouteStyle.Value = (RouteStyleValue)usa().sgi();
        }
        public void LoadPlaceDepth()
        {
            this.esa(this.m_PageLayout.PlaceDepth.Ufe);
            this.m_PageLayout.PlaceDepth.Value = (PlaceDepthValue)usa().sgi();
        }
        public void LoadPlowCode()
        {
            this.esa(this.m_PageLayout.PlowCode);
        }
        public void LoadLineJumpCode()
        {
            // The LineJump settings mix both shapes. LineJumpCode and LineJumpStyle cast an
            // integer into their enums, while LineJumpFactorX and LineJumpFactorY further down go
            // through esa alone.
            this.esa(this.m_PageLayout.LineJumpCode.Ufe);
            this.m_PageLayout.LineJumpCode.Value = (LineJumpCodeValue)usa().sgi();
        }
        public void LoadLineJumpStyle()
        {
            this.esa(this.m_PageLayout.LineJumpStyle.Ufe);
            this.m_PageLayout.LineJumpStyle.Value = (LineJumpStyleValue)usa().sgi();
        }
        public void LoadPageLineJumpDirX()
        {
            // The X and Y directions are separate keys with separate enum types,
            // PageLineJumpDirXValue and PageLineJumpDirYValue, so each keeps its own cast.
            this.esa(this.m_PageLayout.PageLineJumpDirX.Ufe);
            this.m_PageLayout.PageLineJumpDirX.Value = (PageLineJumpDirXValue)usa().sgi();
        }
        public void LoadPageLineJumpDirY()
        {
            this.esa(this.m_PageLayout.PageLineJumpDirY.Ufe);
            this.m_PageLayout.PageLineJumpDirY.Value = (PageLineJumpDirYValue)usa().sgi();
        }
        public void LoadLineToNodeX()
        {
            // LineToNodeX and LineToNodeY, like the other X/Y pairs below, are two independent
            // plain cells; nothing here ties one to the other.
            this.esa(this.m_PageLayout.LineToNodeX);
        }
        public void LoadLineToNodeY()
        {
            this.esa(this.m_PageLayout.LineToNodeY);
        }
        public void LoadBlockSizeX()
        {
            this.esa(this.m_PageLayout.BlockSizeX);
        }
        public void LoadBlockSizeY()
        {
            this.esa(this.m_PageLayout.BlockSizeY);
        }
        public void LoadAvenueSizeX()
        {
            this.esa(this.m_PageLayout.AvenueSizeX);
        }
        public void LoadAvenueSizeY()
        {
            this.esa(this.m_PageLayout.AvenueSizeY);
        }
        public void LoadLineToLineX()
        {
            this.esa(this.m_PageLayout.LineToLineX);
        }
        public void LoadLineToLineY()
        {
            this.esa(this.m_PageLayout.LineToLineY);
        }
        public void LoadLineJumpFactorX()
        {
            this.esa(this.m_PageLayout.LineJumpFactorX);
        }
        public void LoadLineJumpFactorY()
        {
            this.esa(this.m_PageLayout.LineJumpFactorY);
        }
        public void LoadLineAdjustFrom()
        {
            // LineAdjustFrom and LineAdjustTo have distinct enum types, so a value read for one is
            // never cast to the other's type.
            this.esa(this.m_PageLayout.LineAdjustFrom.Ufe);
            this.m_PageLayout.LineAdjustFrom.Value = (LineAdjustFromValue)usa().sgi();
        }
        public void LoadLineAdjustTo()
        {
            this.esa(this.m_PageLayout.LineAdjustTo.Ufe);
            this.m_PageLayout.LineAdjustTo.Value = (LineAdjustToValue)usa().sgi();
        }
        public void LoadPlaceFlip()
        {
            this.esa(this.m_PageLayout.PlaceFlip.Ufe);
            // Whatever integer sgi returns, for example 5, becomes (PlaceFlipValue)5.
            this.m_PageLayout.PlaceFlip.Value = (PlaceFlipValue)usa().sgi();
        }
        public void LoadLineRouteExt()
        {
            this.esa(this.m_PageLayout.LineRouteExt.Ufe);
            this.m_PageLayout.LineRouteExt.Value = (LineRouteExtValue)usa().sgi();
        }
        /// <summary>
        /// PageShapeSplit is the last key registered in FillKeyFunc and uses the plain single-call
        /// form.
        /// </summary>
        public void LoadPageShapeSplit()
        {
            this.esa(this.m_PageLayout.PageShapeSplit);
        }
        #endregion
        #region Save methods
        /// <summary>
        /// The element name comes from the caller and is not fixed here; esa receives it first,
        /// followed by the member. The v14 subclass, for instance, calls its own save method with
        /// the literal "AvoidPageBreaks".
        /// </summary>
        public void SaveResizePage(string element)
        {
            this.esa(element, this.m_PageLayout.ResizePage);
        }
        public void SaveEnableGrid(string element)
        {
            this.esa(element, this.m_PageLayout.EnableGrid);
        }
        public void SaveDynamicsOff(string element)
        {
            this.esa(element, this.m_PageLayout.DynamicsOff);
        }
        public void SaveCtrlAsInput(string element)
        {
            this.esa(element, this.m_PageLayout.CtrlAsInput);
        }
        /// <summary>
        /// Enum-valued settings save with three arguments: the name, the Ufe member, and the Value
        /// cast back to int. This mirrors LoadPlaceStyle, so a Value of (PlaceStyleValue)3 is
        /// written as 3, and an undefined number that was read in goes out unchanged.
        /// </summary>
        public void SavePlaceStyle(string element)
        {
            this.esa(element, this.m_PageLayout.PlaceStyle.Ufe, (int)this.m_PageLayout.PlaceStyle.Value);
        }
        public void SaveRouteStyle(string element)
        {
            this.esa(element, this.m_PageLayout.RouteStyle.Ufe, (int)this.m_PageLayout.RouteStyle.Value);
        }
        public void SavePlaceDepth(string element)
        {
            this.esa(element, this.m_PageLayout.PlaceDepth.Ufe, (int)this.m_PageLayout.PlaceDepth.Value);
        }
        /// <summary>
        /// PlowCode sits among enum settings in the table but is saved as a plain cell, matching
        /// LoadPlowCode.
        /// </summary>
        public void SavePlowCode(string element)
        {
            this.esa(element, this.m_PageLayout.PlowCode);
        }
        public void SaveLineJumpCode(string element)
        {
            this.esa(element, this.m_PageLayout.LineJumpCode.Ufe, (int)this.m_PageLayout.LineJumpCode.Value);
        }
        public void SaveLineJumpStyle(string element)
        {
            this.esa(element, this.m_PageLayout.LineJumpStyle.Ufe, (int)this.m_PageLayout.LineJumpStyle.Value);
        }
        public void SavePageLineJumpDirX(string element)
        {
            this.esa(element, this.m_PageLayout.PageLineJumpDirX.Ufe, (int)this.m_PageLayout.PageLineJumpDirX.Value);
        }
        public void SavePageLineJumpDirY(string element)
        {
            this.esa(element, this.m_PageLayout.PageLineJumpDirY.Ufe, (int)this.m_PageLayout.PageLineJumpDirY.Value);
        }
        public void SaveLineToNodeX(string element)
        {
            this.esa(element, this.m_PageLayout.LineToNodeX);
        }
        public void SaveLineToNodeY(string element)
        {
            this.esa(element, this.m_PageLayout.LineToNodeY);
        }
        public void SaveBlockSizeX(string element)
        {
            this.esa(element, this.m_PageLayout.BlockSizeX);
        }
        public void SaveBlockSizeY(string element)
        {
            this.esa(element, this.m_PageLayout.BlockSizeY);
        }
        public void SaveAvenueSizeX(string element)
        {
            this.esa(element, this.m_PageLayout.AvenueSizeX);
        }
        public void SaveAvenueSizeY(string element)
        {
            this.esa(element, this.m_PageLayout.AvenueSizeY);
        }
        public void SaveLineToLineX(string element)
        {
            this.esa(element, this.m_PageLayout.LineToLineX);
        }
        public void SaveLineToLineY(string element)
        {
            this.esa(element, this.m_PageLayout.LineToLineY);
        }
        public void SaveLineJumpFactorX(string element)
        {
            this.esa(element, this.m_PageLayout.LineJumpFactorX);
        }
        public void SaveLineJumpFactorY(string element)
        {
            this.esa(element, this.m_PageLayout.LineJumpFactorY);
        }
        public void SaveLineAdjustFrom(string element)
        {
            // SaveLineAdjustFrom and SaveLineAdjustTo write the same Ufe-plus-int pair that their
            // load methods handle, so the load and save sides change form together.
            this.esa(element, this.m_PageLayout.LineAdjustFrom.Ufe, (int)this.m_PageLayout.LineAdjustFrom.Value);
        }
        public void SaveLineAdjustTo(string element)
        {
            this.esa(element, this.m_PageLayout.LineAdjustTo.Ufe, (int)this.m_PageLayout.LineAdjustTo.Value);
        }
        public void SavePlaceFlip(string element)
        {
            this.esa(element, this.m_PageLayout.PlaceFlip.Ufe, (int)this.m_PageLayout.PlaceFlip.Value);
        }
        public void SaveLineRouteExt(string element)
        {
            this.esa(element, this.m_PageLayout.LineRouteExt.Ufe, (int)this.m_PageLayout.LineRouteExt.Value);
        }
        /// <summary>
        /// The last save entry; like the other plain cells, it passes only the element name and the
        /// PageShapeSplit member.
        /// </summary>
        public void SavePageShapeSplit(string element)
        {
            this.esa(element, this.m_PageLayout.PageShapeSplit);
        }
        #endregion
    }
}
