/// <summary>
/// Holds a FormatOptions and a LayoutOptions2, both created by the constructor. Format can be
/// replaced but rejects null with NotSupportedException, while Layout is only set privately.
/// </summary>
internal sealed class DocumentHost : DocumentBase, IDocumentHost
{
	private FormatOptions format;

	private LayoutOptions2 layout;

	public DocumentHost()
	{
		SetLayout(new LayoutOptions2());
		Format = new FormatOptions();
	}

	public FormatOptions Format
	{
		get
		{
			return format;
		}
		set
		{
			if (value == null)
			{
				throw new System.NotSupportedException();
			}
			format = value;
		}
	}

	public LayoutOptions2 Layout
	{
		get
		{
			return layout;
		}
	}

	private void SetLayout(LayoutOptions2 a)
	{
		layout = a;
	}
}
