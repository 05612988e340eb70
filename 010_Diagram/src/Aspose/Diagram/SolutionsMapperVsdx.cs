/*
 * Builds the diagram's list of solutions. For each Solutions/Solution element met during loading,
 * NewSolution creates a SolutionXML and loads it with a SolutionXMLMapperVsdx that shares this
 * mapper's tree walker. It then appends the result to diagram.SolutionXMLs.
 */
namespace Aspose.Diagram
{
    /// <summary>
    /// 存储Solution集合
    /// </summary>
    internal class SolutionsMapperVsdx : DomMapper
    {
        private Diagram m_diagram;
        public SolutionsMapperVsdx(Diagram diagram, XmlHelper xmlHelper) : base(diagram.SolutionXMLs.GetParent(), xmlHelper)
        {
            m_diagram = diagram;

            FillKeyFunc(); // 存储映射
        }

        // 键值填充
        protected  void FillKeyFunc()
        {
            this.GetKeyFuncs().Add("Solutions/Solution", new DomFunction(this, "NewSolution"));
        }

        /// <summary>
        /// 映射器处理到Solution标签之后，调用自己的NewSolution方法添加一个新的内部的SolutionXMLMapper(注意和SolutionXML区分，二者不是一个类)，读取到SolutionXML中。
        /// </summary>
        public  void NewSolution()
        {
            SolutionXML solutionXml = new SolutionXML(GetParent());
            new SolutionXMLMapperVsdx(m_diagram, solutionXml, GetTreeWalker()).Load();
            // The object is added only after Load returns, so the collection receives a filled
            // object. Duplicates are not checked: every element adds one entry.
            m_diagram.SolutionXMLs.Add(solutionXml);
        }
    }
}
