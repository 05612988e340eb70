using Aspose.Diagram;

internal sealed class IssueWriter
{
	private readonly Issue issue;
	private readonly XmlStreamWriter writer;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="issue"> object </param>
	/// <param name="writer"> for write </param>
	internal IssueWriter(Issue issue, XmlStreamWriter writer)
	{
		this.issue = issue;
		this.writer = writer;
	}

	/// <summary>
	/// Write issue
	/// </summary>
	internal void WriteIssue()
	{
		// Child order: fields as attributes, then IssueTarget, then RuleInfo; empty targets and
		// rule info are omitted.
		this.writer.StartElement(StringTable.GetString2(-231372678));
		this.WriteIssueFields();
		this.WriteIssueTarget();
		this.WriteRuleInfo();
		this.writer.EndEmptyOrFullElement();
	}

	/// <summary>
	/// Write general issue info: ID, Ignored
	/// </summary>
	internal void WriteIssueFields()
	{
		this.writer.WriteAttribute(StringTable.GetString2(-231419230), issue.ID);
		this.writer.WriteAttribute(StringTable.GetString2(-231372740), issue.Ignored);
	}

	/// <summary>
	/// Write IssueTarget element
	/// </summary>
	internal void WriteIssueTarget()
	{
		// The target element is written only when this check on the target is false.
		if (!issue.IssueTarget.aede())
		{
			this.writer.StartElement(StringTable.GetString2(-231372733));
			this.writer.WriteAttribute(StringTable.GetString2(-231407653), issue.IssueTarget.PageId);
			this.writer.WriteAttribute(StringTable.GetString2(-231407714), issue.IssueTarget.ShapeId);
			this.writer.EndEmptyOrFullElement();
		}
	}

	/// <summary>Write IssueSource element</summary>
	internal void WriteRuleInfo()
	{
		if (!issue.RuleInfo.afdg())
		{
			this.writer.StartElement(StringTable.GetString2(-231372755));
			this.writer.WriteAttribute(StringTable.GetString2(-231372750), issue.RuleInfo.RuleSetId);
			this.writer.WriteAttribute(StringTable.GetString2(-231372798), issue.RuleInfo.RuleId);
			this.writer.EndEmptyOrFullElement();
		}
	}
}
