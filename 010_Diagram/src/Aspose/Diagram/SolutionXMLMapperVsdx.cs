/*
 * Fills one SolutionXML from a Solution element. ReadAttributes takes the Name attribute. The
 * Solution key registered in the constructor calls LoadRelId, which stores the element's ID
 * through SetRelId. SolutionsMapperVsdx creates one of these mappers for each Solution element it
 * meets.
 */
namespace Aspose.Diagram
{
    /// <summary>
    /// Loads a &lt;Solution&gt; element onto a Solution instance.
    /// </summary>
    internal class SolutionXMLMapperVsdx : DomMapper
    {
        private SolutionXML m_solution;
        private Diagram m_diagram;
        public SolutionXMLMapperVsdx(Diagram diagram, SolutionXML solution, XmlHelper xmlHelper) : base(solution.GetParent(), xmlHelper)
        {
            m_diagram = diagram;
            m_solution = solution;
            FillKeyFunc();
        }


        /// <summary>
        /// 填充键值
        /// </summary>
        protected void FillKeyFunc()
        {
            // 使用键值读取属性
            GetKeyFuncs().Add("Solution", new DomFunction(this, "LoadRelId"));
        }


        /// <summary>
        /// 读取节点属性
        /// </summary>
        protected override void ReadAttributes()
        {
            // The current Name is passed as the default, so a missing Name attribute leaves the
            // existing value in place.
            m_solution.Name = GetTreeWalker().GetElementValue("Name", m_solution.Name);
        }

        /// <summary>
        /// 读取Id并存储
        /// </summary>
        public  void LoadRelId()
        {
            // Unlike Name, the default here is an empty string, so a missing ID clears the
            // relationship id instead of keeping an earlier one.
            m_solution.SetRelId(GetTreeWalker().GetElementValue("ID", string.Empty));
        }
    }
}
