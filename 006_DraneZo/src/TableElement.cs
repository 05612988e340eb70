/// <summary>
/// Validates the child sequence of a formatting element with id 72 and exposes header, body and
/// footer styles that Bind clones from scope entries 131, 132 and 133. Two flags record progress:
/// insideCaption and insideTable are set by HandleProperty when their child names arrive in one
/// namespace, or by ApplyTableType for the FO_TABLE_CAPTION and FO_TABLE ids. In that namespace, a
/// third recognised name after either flag is reported as out of order, and a repeated caption or
/// table name is reported as too many. A caption name after the table is also out of order, any
/// other name is invalid, and other namespaces are ignored. Finish reports an error if insideTable
/// never became true.
/// </summary>
internal sealed class TableElement : ElementBase4, IRenderTarget
{
	private LineInfo lineInfo;

	private bool insideCaption;

	private bool insideTable;

	private CompositeNode headerStyle;

	private CompositeNode bodyStyle;

	private CompositeNode footerStyle;

	public override void Bind(ChainedScope scope)
	{
		base.Bind(scope);
		lineInfo = LineInfo.Create(scope);
		headerStyle = scope.Lookup(131).Clone();
		bodyStyle = scope.Lookup(132).Clone();
		footerStyle = scope.Lookup(133).Clone();
	}

	internal override void Finish()
	{
		if (!insideTable)
		{
			ReportError(StringTable5.Lookup(-843834868));
		}
	}

	internal override void HandleProperty(IRange range, string namespaceUri, string localName)
	{
		if (StringTable5.Lookup(-844714396).Equals(namespaceUri))
		{
			if (localName.Equals(StringTable5.Lookup(-844714582)))
			{
				if (insideCaption)
				{
					ReportOutOfOrder(range, StringTable5.Lookup(-843834322), StringTable5.Lookup(-843834839));
				}
				else if (insideTable)
				{
					ReportOutOfOrder(range, StringTable5.Lookup(-843834322), StringTable5.Lookup(-843834686));
				}
			}
			else if (localName.Equals(StringTable5.Lookup(-844705013)))
			{
				if (insideCaption)
				{
					ReportTooMany(range, StringTable5.Lookup(-843834839));
				}
				else if (insideTable)
				{
					ReportOutOfOrder(range, StringTable5.Lookup(-843834839), StringTable5.Lookup(-843834686));
				}
				else
				{
					insideCaption = true;
				}
			}
			else if (localName.Equals(StringTable5.Lookup(-844717856)))
			{
				if (insideTable)
				{
					ReportTooMany(range, StringTable5.Lookup(-843834686));
				}
				else
				{
					insideTable = true;
				}
			}
			else
			{
				ReportInvalidChild(range, namespaceUri, localName);
			}
		}
	}

	public CompositeNode GetBodyStyle()
	{
		return bodyStyle;
	}

	public CompositeNode GetFooterStyle()
	{
		return footerStyle;
	}

	public CompositeNode GetHeaderStyle()
	{
		return headerStyle;
	}

	internal override void ApplyTableType(Context context)
	{
		switch ((PropertyId)context.GetElementId())
		{
		case PropertyId.FO_TABLE:
			insideTable = true;
			break;
		case PropertyId.FO_TABLE_CAPTION:
			insideCaption = true;
			break;
		}
		base.ApplyTableType(context);
	}

	public override string GetElementName()
	{
		return StringTable5.Lookup(-844705070);
	}

	public override int GetElementId()
	{
		return 72;
	}

	public LineInfo Canvas()
	{
		return lineInfo;
	}
}
