/*
 * Reads and writes an Issue as XML. The ID and Ignored attributes are copied into the issue on
 * load and written back on save. Two child elements, the issue target and the rule info, are
 * registered with the base class through Key_Func_Add, each with two attribute names that its Load
 * and Save methods handle. Save writes nothing when m_AsposeXmlReader.IsEmpty is true, and each
 * child element is skipped while its value is still default.
 */
using System.Xml;
namespace Aspose.Diagram
{
	internal class IssueMapperXML:BasicMapperXML
	{
		private Issue m_Issue;

		public IssueMapperXML(Issue issue,AsposeXmlHelper xmlHelper):base(issue.Issue_Mem, xmlHelper)
		{
			m_Issue = issue;
		}
        
		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// Each key pairs an element tag with its two attribute names, which are the same names
			// the matching Load and Save methods read and write.
			base.Key_Func_Add(XmlTagV11.ISSUE_TARGET, new KeyFunc(this, XmlTagV11.ISSUE_TARGET_PAGE_ID), new KeyFunc(this, XmlTagV11.ISSUE_TARGET_SHAPE_ID));
			base.Key_Func_Add(XmlTagV11.RULE_INFO, new KeyFunc(this, XmlTagV11.RULE_SET_ID), new KeyFunc(this, XmlTagV11.RULE_ID));
		}

		protected override void ReadAttributes()
		{
			m_Issue.ID = m_XmlHelper.Read_Int(XmlTagV11.ID, m_Issue.ID);
			m_Issue.Ignored = m_XmlHelper.Read_Boolean(XmlTagV11.IGNORED, m_Issue.Ignored);
		}

		/// <summary>
		/// Writes the element under the reader's local name: start tag, then attributes, then
		/// children, then end tag. Attributes must come before any child content, so SaveAttributes
		/// has to run before SaveChildElements.
		/// </summary>
		public override void Save()
		{
            if (!m_AsposeXmlReader.IsEmpty)
            {
                m_XmlWriter.Write_Start_Element(m_AsposeXmlReader.LocalName, XmlNodeType.Element);
                SaveAttributes();

                SaveChildElements();
                m_XmlWriter.Write_End_Element();
            }
		}

		protected override void SaveAttributes()
		{
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.ID, m_Issue.ID);
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.IGNORED, m_Issue.Ignored);
		}

		/// <summary>
		/// Loads the issue target.
		/// </summary>
		public void LoadIssueTarget()
		{
			m_Issue.IssueTarget.PageId = m_XmlHelper.Read_Int(XmlTagV11.ISSUE_TARGET_PAGE_ID, m_Issue.IssueTarget.PageId);
			m_Issue.IssueTarget.ShapeId = m_XmlHelper.Read_Int(XmlTagV11.ISSUE_TARGET_SHAPE_ID, m_Issue.IssueTarget.ShapeId);
		}

        /// <summary>
        /// Loads the rule info.
        /// </summary>
        public void LoadRuleInfo()
        {
            m_Issue.RuleInfo.RuleSetId = m_XmlHelper.Read_Int(XmlTagV11.RULE_SET_ID, m_Issue.RuleInfo.RuleSetId);
			m_Issue.RuleInfo.RuleId = m_XmlHelper.Read_Int(XmlTagV11.RULE_ID, m_Issue.RuleInfo.RuleId);
        }

		/// <summary>
		/// Saves the issue target.
		/// </summary>
        /// <param name="element">The element.</param>
		public void SaveIssueTarget(string element)
		{
			// A default target writes no element at all, so an issue without a target adds nothing
			// to the output.
			if (!m_Issue.IssueTarget.IsDefault)
			{
				//Writes start element
                m_XmlWriter.Write_Start_Element(XmlTagV11.ISSUE_TARGET, XmlNodeType.Element);
                m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.ISSUE_TARGET_PAGE_ID, m_Issue.IssueTarget.PageId);
                m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.ISSUE_TARGET_SHAPE_ID, m_Issue.IssueTarget.ShapeId);
                //Writes end element
                m_XmlWriter.Write_End_Element();
			}
		}

        /// <summary>
        /// Saves the rule info.
        /// </summary>
        /// <param name="element">The element.</param>
		public void SaveRuleInfo(string element)
		{
			// Same rule as the target: rule info still at its default is not written.
			if(!m_Issue.RuleInfo.IsDefault)
			{
				//Writes start element
                m_XmlWriter.Write_Start_Element(XmlTagV11.RULE_INFO, XmlNodeType.Element);
				m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.RULE_SET_ID, m_Issue.RuleInfo.RuleSetId);
				m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.RULE_ID, m_Issue.RuleInfo.RuleId);
				//Writes end element
                m_XmlWriter.Write_End_Element();
			}
		}
	}
}
