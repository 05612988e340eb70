namespace Aspose.Diagram
{
    /// <summary>
    /// Loads a &lt;StyleProp&gt; element onto a StyleProp instance.
    /// StyleSheet的子节点
    /// </summary>
    internal class StylePropMapperVsdx : DomMapper
    {
        #region Construct
        /// <summary>
        /// Every loader writes into this instance, which belongs to the style sheet that built the
        /// mapper.
        /// </summary>
        private StyleProp m_StyleProp;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="styleprop"></param>
        /// <param name="xmlHelper"></param>
        public StylePropMapperVsdx(StyleProp styleprop, XmlHelper xmlHelper) : base(styleprop.GetParent(), xmlHelper)
        {
            this.m_StyleProp = styleprop;
            // These keys are taken over by the style sheet mapper's dictionary, so they only run
            // when that mapper dispatches.
            FillKeyFunc();
        }
        #endregion

        #region commom function
        /// <summary>
        /// 填充键值
        /// </summary>
        protected  void FillKeyFunc()
        {
            // Each key is a path under the style sheet element: a parent element name, then the
            // cell that carries the flag.
            GetKeyFuncs().Add("LineProps/EnableLineProps", new DomFunction(this, "LoadEnableLineProps"));
            GetKeyFuncs().Add("FillProps/EnableFillProps", new DomFunction(this, "LoadEnableFillProps"));
            GetKeyFuncs().Add("TextProps/EnableTextProps", new DomFunction(this, "LoadEnableTextProps"));
            // The HideForApply cell sits under the StyleProp element and maps onto HideForApply.
            GetKeyFuncs().Add("StyleProp/HideForApply", new DomFunction(this, "LoadHideForApply"));
        }
        #endregion

        #region elements function

        /// <summary>
        /// 读取EnableLineProps的值，并存储
        /// </summary>
        public  void LoadEnableLineProps()
        {
            // ReadValue writes into the existing value object, so the member itself is never
            // replaced.
            ReadValue(m_StyleProp.EnableLineProps);
        }

        /// <summary>
        /// 读取EnableFillProps的值，并存储
        /// </summary>
        public  void LoadEnableFillProps()
        {
            ReadValue(m_StyleProp.EnableFillProps);
        }

        /// <summary>
        /// 读取EnableTextProps的值，并存储
        /// </summary>
        public  void LoadEnableTextProps()
        {
            ReadValue(m_StyleProp.EnableTextProps);
        }

        /// <summary>
        /// 读取HideForApply的值，并存储
        /// </summary>
        public  void LoadHideForApply()
        {
            ReadValue(m_StyleProp.HideForApply);
        }
        #endregion

    }
}
