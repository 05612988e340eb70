/*
 * Loads a StyleSheet element into a StyleSheet object. The constructor builds one child mapper for
 * each section, such as line, fill, text block and protection. It merges each child's key table
 * into this mapper's own, so a single walk over the element dispatches straight to the child
 * loaders, which write into the StyleSheet's section objects. Print properties, characters,
 * paragraphs and tab stops get their own keys here instead, and their handlers build a full mapper
 * and call Load on it. ReadAttributes reads the ID, the names and the line, fill and text style
 * values.
 */
namespace Aspose.Diagram
{
    /// <summary>
    /// Loads a &lt;StyleSheet&gt; element onto a StyleSheet instance.
    /// 加载StyleSheet元素到此
    /// </summary>
    internal class StyleSheetMapperVsdx : SheetMapper
    {
        #region Construct
        private StyleSheet m_StyleSheet;
        private Diagram m_diagram;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="diagram"></param>
        /// <param name="styleSheet"></param>
        /// <param name="xmlHelper"></param>
        public StyleSheetMapperVsdx(Diagram diagram, StyleSheet styleSheet, XmlHelper xmlHelper): base(styleSheet.GetParent(), xmlHelper)
        {
            m_diagram = diagram;
            this.m_StyleSheet = styleSheet;
            // This is called only after both fields are assigned, because the child mappers are
            // built from m_StyleSheet's sections and the loaders use m_diagram.
            FillKeyFuncStyleSheet();
        }
        #endregion

        #region common function
        /// <summary>
        /// 对当前映射器的子映射器字典赋值，填充键值对。
        /// </summary>
        protected  void FillKeyFuncStyleSheet()
        {
            // 存储各个映射器加载对象
            GetKeyFuncs().Add(new StylePropMapperVsdx(m_StyleSheet.StyleProp, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new LineMapperVsdx(m_StyleSheet.Line, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new FillMapperVsdx(m_StyleSheet.Fill, XmlHelper).GetKeyFuncs());
            // The gradient mappers write into the same Line and Fill objects as the two mappers
            // above. Unlike those mappers, they receive this mapper's tree walker instead of
            // XmlHelper.
            GetKeyFuncs().Add(new GradientLineMapperVsdx(m_StyleSheet.Line, GetTreeWalker()).GetKeyFuncs());
            GetKeyFuncs().Add(new GradientFillMapperVsdx(m_StyleSheet.Fill, GetTreeWalker()).GetKeyFuncs());
            GetKeyFuncs().Add(new EventMapperVsdx(m_StyleSheet.Event, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new TextBlockMapperVsdx(m_StyleSheet.TextBlock, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new ProtectionMapperVsdx(m_StyleSheet.Protection, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new HelpMapperVsdx(m_StyleSheet.Help, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new MiscMapperVsdx(m_StyleSheet.Misc, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new RulerGridMapperVsdx(m_StyleSheet.RulerGrid, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new ImageMapperVsdx(m_StyleSheet.Image, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new GroupMapperVsdx(m_StyleSheet.Group, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new LayoutMapperVsdx(m_StyleSheet.Layout, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new PageLayoutMapperVsdx(m_StyleSheet.PageLayout, XmlHelper).GetKeyFuncs());
            GetKeyFuncs().Add(new ThemePropsMapperVsdx(m_StyleSheet.GetThemeProps(), XmlHelper).GetKeyFuncs());
            // These four keys call methods of this class rather than merged child keys. Each
            // method constructs a mapper for its properties or collection and loads it
            // immediately.
            GetKeyFuncs().Add("PrintProperties", new DomFunction(this, "LoadPrintProps"));
            GetKeyFuncs().Add("Character", new DomFunction(this, "LoadChars"));
            GetKeyFuncs().Add("Paragraph", new DomFunction(this, "LoadParas"));
            GetKeyFuncs().Add("TabStop", new DomFunction(this, "LoadTabs"));
        }
        /// <summary>
        /// 读取对象属性值，并存储
        /// </summary>
        protected override void ReadAttributes()
        {
            // Each read passes the current value as the default, so an absent attribute keeps
            // whatever the StyleSheet already holds.
            m_StyleSheet.ID = GetTreeWalker().GetElementValue("ID", m_StyleSheet.ID);
            m_StyleSheet.Name = GetTreeWalker().GetElementValue("Name", m_StyleSheet.Name);
            m_StyleSheet.NameU = GetTreeWalker().GetElementValue("NameU", m_StyleSheet.NameU);
            // The three style references use getter and setter methods rather than properties, but
            // follow the same default rule.
            m_StyleSheet.SetLineStyle(GetTreeWalker().GetElementValue("LineStyle", m_StyleSheet.GetLineStyle()));
            m_StyleSheet.SetFillStyle(GetTreeWalker().GetElementValue("FillStyle", m_StyleSheet.GetFillStyle()));
            m_StyleSheet.SetTextStyle(GetTreeWalker().GetElementValue("TextStyle", m_StyleSheet.GetTextStyle()));
        }
        #endregion


        #region elements function

        /// <summary>
        /// 加载打印属性
        /// </summary>
        public  void LoadPrintProps()
        {
            new PrintPropsMapperVsdx(this.m_StyleSheet.GetPrintProps(), XmlHelper).Load();
        }

        /// <summary>
        /// 加载文本段
        /// </summary>
        public  void LoadChars()
        {
            new CharsMapperVsdx(m_StyleSheet.GetParent(), m_diagram, m_StyleSheet.Chars, XmlHelper).Load();
        }

        /// <summary>
        /// 加载文本段落，调用构造函数存储并缓存到集合中
        /// </summary>
        public  void LoadParas()
        {
            // ParasMapperVsdx takes the paragraph collection before the diagram, the reverse of
            // the argument order in the CharsMapperVsdx call above.
            new ParasMapperVsdx(m_StyleSheet.GetParent(), m_StyleSheet.Paras, m_diagram, XmlHelper).Load();
        }

        /// <summary>
        /// 加载制表符集合
        /// </summary>
        public  void LoadTabs()
        {
            // Tab stops need no diagram; the mapper gets only the parent, the tab collection and
            // XmlHelper.
            new TabsMapperVsdx(m_StyleSheet.GetParent(), m_StyleSheet.TabsCollection, XmlHelper).Load();
        }
        #endregion

    }
}
