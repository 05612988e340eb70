/*
 * Maps the ruler and grid cells of a VSDX section onto a RulerGrid object. The constructor hands
 * the RulerGrid's section node to the SectionMapperVsdx base and registers one handler per cell
 * key. The base mapper then calls the matching Load method for each key it meets. The four density
 * handlers also read an integer value and cast it to an enum, while the origin and spacing
 * handlers only pass their target object to SelectCurrentNode.
 */
namespace Aspose.Diagram
{
    internal class RulerGridMapperVsdx : SectionMapperVsdx
    {
        /// <summary>
        /// Target object that every Load method writes into; it is set once in the constructor and
        /// shared by all handlers.
        /// </summary>
        private RulerGrid m_RulerGrid;

        public RulerGridMapperVsdx(RulerGrid rulerGrid, XmlHelper xmlHelper) : base(rulerGrid.SectionNode, xmlHelper)
        {
            this.m_RulerGrid = rulerGrid;
            // Runs after m_RulerGrid is assigned, so each registered handler already has its
            // target before any key is dispatched.
            this.FillKeyFunc();
        }

        /// <summary>
        /// Builds the key table with ten entries: horizontal and vertical ruler density and origin,
        /// plus grid density, spacing and origin. Using nameof keeps each handler name checked by
        /// the compiler, so renaming a Load method cannot silently leave a stale string.
        /// </summary>
        protected void FillKeyFunc()
        {
            ///<HorizontalDensity>
            this.SetKeyFunc(Consts.Rulers_HorzDensity, new ElementNodeFunc(this, nameof(LoadXRulerDensity)));

            ///<VerticalDensity>
            this.SetKeyFunc(Consts.Rulers_VertDensity, new ElementNodeFunc(this, nameof(LoadYRulerDensity)));

            ///<HorizontalOrigin>
            this.SetKeyFunc(Consts.Rulers_HorzOrigin, new ElementNodeFunc(this, nameof(LoadXRulerOrigin)));


            ///<VerticalOrigin>
            this.SetKeyFunc(Consts.Rulers_VertOrigin, new ElementNodeFunc(this, nameof(LoadYRulerOrigin)));

            ///<HorizontalGridDensity>
            this.SetKeyFunc(Consts.Grid_HorzDensity, new ElementNodeFunc(this, nameof(LoadXGridDensity)));

            ///<VerticalGridDensity>
            this.SetKeyFunc(Consts.Grid_VertDensity, new ElementNodeFunc(this, nameof(LoadYGridDensity)));

            ///<HorizontalGridSpacing>
            this.SetKeyFunc(Consts.Grid_HorzSpacing, new ElementNodeFunc(this, nameof(LoadXGridSpacing)));

            ///<VerticalGridSpacing>
            this.SetKeyFunc(Consts.Grid_VertSpacing, new ElementNodeFunc(this, nameof(LoadYGridSpacing)));

            ///<HorizontalGridOrigin>
            this.SetKeyFunc(Consts.Grid_HorzOrigin, new ElementNodeFunc(this, nameof(LoadXGridOrigin)));

            ///<VerticalGridOrigin>
            this.SetKeyFunc(Consts.Grid_VertOrigin, new ElementNodeFunc(this, nameof(LoadYGridOrigin)));
        }

        ///<summary>
        ///读取 XRulerDensity
        ///</summary>
        public void LoadXRulerDensity()
        {
            // SelectCurrentNode is given the density's Ufe part, and the integer value is read
            // after that call. int.MinValue is passed as the fallback, and a C# enum cast does no
            // range check, so whatever integer comes back is stored even if RulerDensityValue has
            // no member for it.
            this.SelectCurrentNode(this.m_RulerGrid.XRulerDensity.Ufe);

            // enum
            this.m_RulerGrid.XRulerDensity.Value = (RulerDensityValue)this.XmlHelper.GetIntValue(Consts.Common_Value, int.MinValue);
        }

        ///<summary>
        /// 读取 YRulerDensity
        ///</summary>
        public void LoadYRulerDensity()
        {
            // Same steps as LoadXRulerDensity, but for the vertical ruler density.
            this.SelectCurrentNode(this.m_RulerGrid.YRulerDensity.Ufe);

            // enum
            this.m_RulerGrid.YRulerDensity.Value = (RulerDensityValue)this.XmlHelper.GetIntValue(Consts.Common_Value, int.MinValue);
        }

        ///<summary>
        /// 读取 XRulerOrigin
        ///</summary>
        public void LoadXRulerOrigin()
        {
            // An origin has no separate Value field here, so the whole cell object goes to
            // SelectCurrentNode and no extra read follows.
            this.SelectCurrentNode(this.m_RulerGrid.XRulerOrigin);
        }

        ///<summary>
        /// 读取 YRulerOrigin
        ///</summary>
        public void LoadYRulerOrigin()
        {
            this.SelectCurrentNode(this.m_RulerGrid.YRulerOrigin);
        }

        ///<summary>
        /// 读取 XGridDensity
        ///</summary>
        public void LoadXGridDensity()
        {
            // Same select-then-cast steps as the ruler densities, but the cast targets
            // GridDensityValue, again with no range check on the integer.
            this.SelectCurrentNode(this.m_RulerGrid.XGridDensity.Ufe);

            // enum
            this.m_RulerGrid.XGridDensity.Value = (GridDensityValue)this.XmlHelper.GetIntValue(Consts.Common_Value, int.MinValue);
        }

        ///<summary>
        /// 读取 YGridDensity
        ///</summary>
        public void LoadYGridDensity()
        {
            // Vertical counterpart of LoadXGridDensity.
            this.SelectCurrentNode(this.m_RulerGrid.YGridDensity.Ufe);

            // enum
            this.m_RulerGrid.YGridDensity.Value = (GridDensityValue)this.XmlHelper.GetIntValue(Consts.Common_Value, int.MinValue);
        }

        ///<summary>
        /// 读取 XGridSpacing
        ///</summary>
        public void LoadXGridSpacing()
        {
            // Like the origins, spacing is handled entirely by SelectCurrentNode.
            this.SelectCurrentNode(this.m_RulerGrid.XGridSpacing);
        }

        ///<summary>
        /// 读取 YGridSpacing
        ///</summary>
        public void LoadYGridSpacing()
        {
            this.SelectCurrentNode(this.m_RulerGrid.YGridSpacing);
        }

        ///<summary>
        /// 读取 XGridOrigin
        ///</summary>
        public void LoadXGridOrigin()
        {
            // Omits the this. qualifier, but the call resolves to the same inherited
            // SelectCurrentNode.
            SelectCurrentNode(this.m_RulerGrid.XGridOrigin);
        }


        /// <summary>
        /// Y网格源点
        /// </summary>
        public void LoadYGridOrigin()
        {
            this.SelectCurrentNode(this.m_RulerGrid.YGridOrigin);
        }
    }
}
