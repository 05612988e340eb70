/*
 * Copies the content of a Solution element into a SolutionXML. The constructor registers LoadName
 * under the Solution key. When the base mapper's walk reaches that key, LoadName stores the
 * walker's value for the element in XmlValue.
 */
namespace Aspose.Diagram
{
    /// <summary>
    /// Loads a &lt;Solution&gt; element onto a Solution instance.
    /// </summary>
    internal class SolutionMapperVsdx : DomMapper
    {
        private Diagram m_diagram;
        private SolutionXML m_solution;

        public SolutionMapperVsdx(Diagram diagram, SolutionXML solutionXml, XmlHelper xmlHelper) : base(solutionXml.GetParent(), xmlHelper)
        {
            m_diagram = diagram;
            m_solution = solutionXml;
            // This runs after both fields are assigned. The key is bound to LoadName through the
            // method name given as a string.
            FillKeyFunc();
        }

        /// <summary>
        /// 填充键值
        /// </summary>
        protected  void FillKeyFunc()
        {
            GetKeyFuncs().Add("Solution", new DomFunction(this, "LoadName"));
        }

        /// <summary>
        /// 读取名称并存储
        /// </summary>
        public void LoadName()
        {
            m_solution.XmlValue = GetTreeWalker().GetElementsValue("Solution");
        }
    }
}
