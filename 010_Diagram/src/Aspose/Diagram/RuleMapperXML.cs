/*
 * Maps a Rule to XML. Identity and classification values travel as attributes. RuleFilter and
 * RuleTest each become a child element that holds a formula in its F attribute and the cell value
 * as element text. Save is overridden to write the whole element itself at level 2, and it writes
 * nothing while the helper reports an iterator.
 */
namespace Aspose.Diagram
{
	internal class RuleMapperXML: RuleMapper
	{
		Rule m_Rule = null;

		public RuleMapperXML(Rule rule, IASWriter xmlHelper)
			:base(rule.ToRule(), xmlHelper)
		{
			m_Rule = rule;
		}

		protected override void FillKeyFunc()
		{
			this.keyFunc["RuleFilter"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadRuleFilter),
				new KeyFuncHandler(this.SaveRuleFilter)
			};

			this.keyFunc["RuleTest"] = new KeyFuncHandler[]
			{
				new KeyFuncHandler(this.LoadRuleTest),
				new KeyFuncHandler(this.SaveRuleTest)
			};

		}

		/// <summary>
		/// Every read passes the current value as its fallback. RuleTarget is read as an int and
		/// cast to VisRuleTargetsValue with no range check.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_Rule.ID = xmlHelper.ReadAttributeInt("ID", m_Rule.ID);
			m_Rule.NameU = xmlHelper.ReadAttributeString("NameU", m_Rule.NameU);
			m_Rule.Category = xmlHelper.ReadAttributeString("Category", m_Rule.Category);
			m_Rule.Description = xmlHelper.ReadAttributeString("Description", m_Rule.Description);
			m_Rule.RuleTarget = (VisRuleTargetsValue)xmlHelper.ReadAttributeInt("RuleTarget", (int)m_Rule.RuleTarget);
			m_Rule.Ignored = xmlHelper.ReadAttributeBool("Ignored", m_Rule.Ignored);
		}

		public override void Save()
		{
			if (xmlHelper.IsIterator())
			{
				return;
			}
			// Attributes are written right after StartElement and before any child element,
			// because they belong to the open start tag.
			xmlHelper.StartElement(xmlHelper.ElementName(), 2);
			SaveAttributes();
			SaveChildElements();
			xmlHelper.EndElement();
		}

		protected override void SaveAttributes()
		{
			//Вывод атрибутов
			xmlHelper.SaveAttribIfNotDefault("ID", m_Rule.ID);
			xmlHelper.SaveAttribIfNotDefault("NameU", m_Rule.NameU);
			xmlHelper.SaveAttribIfNotDefault("Category", m_Rule.Category);
			xmlHelper.SaveAttribIfNotDefault("Description", m_Rule.Description);
			xmlHelper.SaveAttribIfNotDefault("RuleTarget", (int)m_Rule.RuleTarget);
			xmlHelper.SaveAttribIfNotDefault("Ignored", m_Rule.Ignored);
		}

		/// <summary>
		/// The F attribute is read before ReadValue, so the formula and the value both come from
		/// the same RuleFilter element.
		/// </summary>
		public void LoadRuleFilter()
		{
			m_Rule.RuleFilter.Formula = xmlHelper.ReadAttributeString("F", m_Rule.RuleFilter.Formula);
			m_Rule.RuleFilter.Value = xmlHelper.ReadValue();
		}

		public void LoadRuleTest()
		{
			m_Rule.RuleTest.Formula = xmlHelper.ReadAttributeString("F", m_Rule.RuleTest.Formula);
			m_Rule.RuleTest.Value = xmlHelper.ReadValue();
		}

		/// <summary>
		/// The element is written only when Value differs from string.Empty. A null Value passes
		/// this test and is still written. An empty Value drops the element and its formula
		/// together.
		/// </summary>
		public void SaveRuleFilter(string element)
		{
			if (m_Rule.RuleFilter.Value != string.Empty)
			{
				xmlHelper.StartElement(element, 2);
				xmlHelper.SaveAttribIfNotDefault("F", m_Rule.RuleFilter.Formula);
				xmlHelper.WriteValue(m_Rule.RuleFilter.Value);
				xmlHelper.EndElement();
			}
		}

		/// <summary>
		/// Follows the same rule as SaveRuleFilter, using the RuleTest cell.
		/// </summary>
		public void SaveRuleTest(string element)
		{
			if (m_Rule.RuleTest.Value != string.Empty)
			{
				xmlHelper.StartElement(element, 2);
				xmlHelper.SaveAttribIfNotDefault("F", m_Rule.RuleTest.Formula);
				xmlHelper.WriteValue(m_Rule.RuleTest.Value);
				xmlHelper.EndElement();
			}
		}

	}
}
