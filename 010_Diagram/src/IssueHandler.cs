/*
 * Reads and writes one Issue element. OnLoad reads the ID and Ignored attributes, keeping the
 * current values as defaults. OnFinish walks the child elements and fills the IssueTarget page and
 * shape IDs and the RuleInfo rule set and rule IDs. Validate writes the element back only when its
 * context is not empty: header attributes first, then the two child elements, each skipped when it
 * is empty.
 */
using Aspose.Diagram;

sealed class IssueHandler : DocumentProcessorBase
{
	private Issue issue;


	public IssueHandler(Issue issue, DisposableBase2 owner)
		: base(issue.GetNode(), owner)
	{
		this.issue = issue;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Loops until ReadChildElement reports the end of the enclosing element. Children with
		// other names are passed over.
		while (GetSheet().ReadChildElement(reader, StringTable.GetString2(-231372678)))
		{
			string text;
			if ((text = reader.GetName()) != null)
			{
				if (text == StringTable.GetString2(-231372733))
				{
					ReadIssueTarget();
				}
				else if (text == StringTable.GetString2(-231372755))
				{
					ReadRuleInfo();
				}
			}
		}
	}

	protected override void WriteFooter()
	{
		WriteIssueTarget(StringTable.GetString2(-231372733));
		WriteRuleInfo(StringTable.GetString2(-231372755));
	}

	protected override void OnLoad()
	{
		issue.ID = GetSheet().ReadAttribute(StringTable.GetString2(-231419230), issue.ID);
		issue.Ignored = GetSheet().ReadAttribute(StringTable.GetString2(-231372740), issue.Ignored);
	}

	/// <summary>
	/// Attributes must be written before any child element is started, which is why WriteHeader
	/// runs before WriteFooter.
	/// </summary>
	public override void Validate()
	{
		if (!GetContext().IsEmpty())
		{
			GetList().StartElement(GetContext().GetName(), WriteMode.Element);
			WriteHeader();
			WriteFooter();
			GetList().EndElement();
		}
	}

	protected override void WriteHeader()
	{
		GetList().WriteAttribute(StringTable.GetString2(-231419230), issue.ID);
		GetList().WriteAttribute(StringTable.GetString2(-231372740), issue.Ignored);
	}

	public void ReadIssueTarget()
	{
		issue.IssueTarget.PageId = GetSheet().ReadAttribute(StringTable.GetString2(-231407653), issue.IssueTarget.PageId);
		issue.IssueTarget.ShapeId = GetSheet().ReadAttribute(StringTable.GetString2(-231407714), issue.IssueTarget.ShapeId);
	}

	public void ReadRuleInfo()
	{
		issue.RuleInfo.RuleSetId = GetSheet().ReadAttribute(StringTable.GetString2(-231372750), issue.RuleInfo.RuleSetId);
		issue.RuleInfo.RuleId = GetSheet().ReadAttribute(StringTable.GetString2(-231372798), issue.RuleInfo.RuleId);
	}

	/// <summary>
	/// Writes nothing when the target is empty, so an issue without a target adds no child element.
	/// </summary>
	public void WriteIssueTarget(string value)
	{
		if (!issue.IssueTarget.IsEmpty())
		{
			GetList().StartElement(StringTable.GetString2(-231372733), WriteMode.Element);
			GetList().WriteAttribute(StringTable.GetString2(-231407653), issue.IssueTarget.PageId);
			GetList().WriteAttribute(StringTable.GetString2(-231407714), issue.IssueTarget.ShapeId);
			GetList().EndElement();
		}
	}

	public void WriteRuleInfo(string value)
	{
		if (!issue.RuleInfo.IsEmpty())
		{
			GetList().StartElement(StringTable.GetString2(-231372755), WriteMode.Element);
			GetList().WriteAttribute(StringTable.GetString2(-231372750), issue.RuleInfo.RuleSetId);
			GetList().WriteAttribute(StringTable.GetString2(-231372798), issue.RuleInfo.RuleId);
			GetList().EndElement();
		}
	}
}
