/// <summary>
/// Writes one entry for this node to a StreamTableWriter, then separate entries for the objects it
/// owns. The section and outline are created in the constructor. The container, header serializer
/// and markup writer are created there only when the host checks pass, while the line style and
/// scoped block are created lazily by their getters. Render emits the markup writer and header
/// serializer first. It then writes this node's name-value entry, which refers to the others by
/// identifier. After closing that entry it renders the line style, scoped block, section, outline
/// and container. Cap style and format kind are written only when they are non-default.
/// </summary>
internal sealed class AssemblyNode : ItemBase
{
	private LineStyle5 lineStyle;

	private FormatKind formatKind;

	private CapStyle capStyle;

	private readonly ReportSection section;

	private readonly OutlineTree outline;

	private readonly ContainerNode container;

	private HeaderSerializer headerSerializer;

	private MarkupWriter6 markupWriter;

	private ScopedBlock scopedBlock;

	internal AssemblyNode(RenderContext4 context) : base(context)
	{
		this.section = new ReportSection(context);
		this.outline = new OutlineTree(context);
		// The container exists only for tagged hosts. Render reads and renders it under its own
		// tagged check, made through GetLayoutHost().GetHost(), so that check must agree with this
		// one or the field is null.
		if (context.GetHost().IsTagged())
		{
			this.container = new ContainerNode(context);
		}
		if (this.layoutHost.IsEnabled())
		{
			this.headerSerializer = new HeaderSerializer(this.layoutHost);
		}
		// The markup writer is used in both modes, so it is created when the layout host is
		// enabled or its host is tagged.
		if (this.layoutHost.IsEnabled() || this.layoutHost.GetHost().IsTagged())
		{
			this.markupWriter = new MarkupWriter6(this.layoutHost);
		}
	}

	public override void Render(StreamTableWriter writer)
	{
		// This is set before the nested writers render, so it is already in place when their
		// entries are written.
		writer.SetEncryptor(this.FindNode());
		// Only the markup writer and header serializer are rendered before this node's entry;
		// everything else it refers to follows the closing WriteEnd.
		if (this.markupWriter != null)
		{
			this.markupWriter.Render(writer);
		}
		if (this.headerSerializer != null)
		{
			this.headerSerializer.Render(writer);
		}
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		if (this.GetLayoutHost().GetHost().IsTagged())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245165), StringDecoder2.GetString(1580245181));
			writer.WriteNameValue(StringDecoder2.GetString(1580245834), this.container.GetIdentifier());
			// GetAttributeTable creates the line style on first use, so this call makes the
			// lineStyle check below true, adding its identifier and its own rendered entry.
			this.GetAttributeTable().SetShadow(true);
		}
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245840));
		writer.WriteNameValue(StringDecoder2.GetString(1580245857), this.section.GetIdentifier());
		if (DataHelpers.HasText(this.GetLayoutHost().GetLabel()))
		{
			writer.WriteTextString(StringDecoder2.GetString(1580245876), this.GetLayoutHost().GetLabel(), true);
		}
		writer.WriteNameValue(StringDecoder2.GetString(1580245768), this.outline.GetRootName());
		if (!this.outline.IsEmpty())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245784), StringDecoder2.GetString(1580245800));
		}
		// Enabling the cap here, before the lineStyle check, creates the line style in time for
		// its identifier to be written.
		if (this.capStyle != default(CapStyle) && this.GetKind() == CapStyle.FullScreen)
		{
			this.GetAttributeTable().SetCapEnabled(true);
		}
		// The line style is null unless GetAttributeTable was called earlier, here or by another
		// caller.
		if (this.lineStyle != null)
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245813), this.lineStyle.GetIdentifier());
		}
		if (this.formatKind != default(FormatKind))
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245980), EnumLabels.LookupErs(this.formatKind));
		}
		if (this.capStyle != default(CapStyle))
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245784), EnumLabels.LookupJaz(this.capStyle));
			if (this.GetKind() == CapStyle.FullScreen)
			{
				this.GetAttributeTable().SetCapEnabled(true);
			}
		}
		// HasManifestNode only tests the field, so the scoped block is written only if some caller
		// already used GetManifestNode; calling the getter here would create an empty block.
		if (this.HasManifestNode())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245998), this.GetManifestNode().GetIdentifier());
		}
		if (this.markupWriter != null)
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580246014), this.markupWriter.GetIdentifier());
		}
		// This nested array uses headerSerializer, which the constructor creates under the same
		// IsEnabled test.
		if (this.layoutHost.IsEnabled())
		{
			writer.WriteNameValue(StringDecoder2.GetString(1580245902), StringDecoder2.GetString(1580706615));
			writer.WriteRaw(StringDecoder2.GetString(1580709942));
			writer.WriteBeginEntry();
			writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580245909));
			writer.WriteTextString(StringDecoder2.GetString(1580245921), StringDecoder2.GetString(1580245941), true);
			writer.WriteNameValue(StringDecoder2.GetString(1580290198), StringDecoder2.GetString(1580245597));
			writer.WriteTextString(StringDecoder2.GetString(1580245612), StringDecoder2.GetString(1580245519), true);
			writer.WriteNameValue(StringDecoder2.GetString(1580245506), this.headerSerializer.GetIdentifier());
			writer.WriteEndArray();
			writer.WriteRaw(StringDecoder2.GetString(1580709332));
		}
		// These calls close this node's entry; the referenced objects follow as separate entries.
		writer.WriteEndArray();
		writer.WriteEnd();
		if (this.lineStyle != null)
		{
			this.lineStyle.Render(writer);
		}
		if (this.HasManifestNode())
		{
			this.GetManifestNode().Render(writer);
		}
		this.section.Render(writer);
		this.outline.WriteTo(writer);
		if (this.GetLayoutHost().GetHost().IsTagged())
		{
			this.container.Render(writer);
		}
	}

	internal ReportSection GetStrongName()
	{
		return this.section;
	}

	internal OutlineTree GetResources()
	{
		return this.outline;
	}

	internal ContainerNode GetDebugInfo()
	{
		return this.container;
	}

	internal FormatKind GetEntryPoint()
	{
		return this.formatKind;
	}

	internal void SetEntryPoint(FormatKind value)
	{
		this.formatKind = value;
	}

	/// <summary>
	/// The scoped block is created on the first call; from then on Render emits its identifier and
	/// its entry.
	/// </summary>
	internal ScopedBlock GetManifestNode()
	{
		if (this.scopedBlock == null)
		{
			this.scopedBlock = new ScopedBlock(this.layoutHost);
		}
		return this.scopedBlock;
	}

	private bool HasManifestNode()
	{
		return this.scopedBlock != null;
	}

	/// <summary>
	/// Any call to this getter, including those inside Render, creates the line style and so makes
	/// Render include it.
	/// </summary>
	internal LineStyle5 GetAttributeTable()
	{
		if (this.lineStyle == null)
		{
			this.lineStyle = new LineStyle5(this.layoutHost);
		}
		return this.lineStyle;
	}

	internal CapStyle GetKind()
	{
		return this.capStyle;
	}

	internal void SetKind(CapStyle value)
	{
		this.capStyle = value;
	}
}
