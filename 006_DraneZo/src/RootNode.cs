/*
 * A resource root that owns one SectionWriter3. It exposes that section through GetTree and as its
 * single link entry, and it emits the section's content after a node describing the root itself.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

internal sealed class RootNode : IResources
{
	private SectionWriter3 section = new SectionWriter3();

	public RootNode()
	{
	}

	public SectionWriter3 GetTree()
	{
		return this.section;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		// There are no plain entries; the result is always an empty array.
		return new ItemDescriptor2[0];
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		System.Collections.Generic.List<ItemDescriptor4> entries = new System.Collections.Generic.List<ItemDescriptor4>();
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580716514), this.section));
		return entries.ToArray();
	}

	public void Emit(DocumentSession session, ContentSink sink)
	{
		// The descriptor for this root is written before the section's content, and the sink is
		// flushed only after both.
		sink.WriteNode(new ItemDescriptor4(StringDecoder2.GetString(1580720089), this));
		this.section.BuildContent(session, sink);
		sink.FlushWriter();
	}
} /* end class */
