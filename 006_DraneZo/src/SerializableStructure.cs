/*
 * Holds a command host node that writes its commands through a line writer and that visitors treat
 * as a table. It also holds HyperlinkHistory, a plain holder of link writers, a last location and
 * a viewed state, which it turns into descriptor arrays. WriteChildren keeps the line writer
 * subscribed to the output writer for the whole write and disposes both afterward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope((ElementKind)1)]
internal sealed partial class SerializableStructure : CommandHostBase
{
	internal override string Marker()
	{
		return StringDecoder2.GetString(1580268890);
	}

	internal static SerializableStructure Create(Exporter container)
	{
		return new SerializableStructure(container);
	}

	public override void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor)
	{
		visitor.VisitTable(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		ItemList5<ValueRenderer> commands = this.Commands();
		using (TextLineWriter2 lineWriter = new TextLineWriter2(commands))
		{
			using (writer.Subscribe(lineWriter))
			{
				lineWriter.WriteTo(writer);
				// With children, one line write comes before the children's own output and nothing
				// follows it; without children, the line writer writes once more per command, so
				// three commands give four writes in all.
				if (this.FirstChild() != null)
				{
					this.GetChildren().__na0468dedb8280cfd70f362e5(writer);
					return;
				}
				for (int i = commands.Count; i != 0; i--)
				{
					lineWriter.WriteTo(writer);
				}
			}
		}
	}
}

internal sealed class HyperlinkHistory : IResources
{
	private HyperlinkHistory.WWHyperlinkHistoryType historyType;

	private List<TextBoxWriter> links = new List<TextBoxWriter>();

	/// <summary>
	/// Starts with a decoded default instead of null.
	/// </summary>
	private string lastLocation = StringDecoder2.GetString(1580717624);

	internal HyperlinkHistory()
	{
	}

	public List<TextBoxWriter> GetLinks()
	{
		return this.links;
	}

	public void SetLinks(List<TextBoxWriter> value)
	{
		this.links = value;
	}

	public string GetLastLocation()
	{
		return this.lastLocation;
	}

	public void SetLastLocation(string value)
	{
		this.lastLocation = value;
	}

	public HyperlinkHistory.WWHyperlinkHistoryType GetHistoryType()
	{
		return this.historyType;
	}

	public void SetHistoryType(HyperlinkHistory.WWHyperlinkHistoryType value)
	{
		this.historyType = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		// Yields exactly two entries: the last location first, then the history type in its
		// described form.
		ItemDescriptor2[] result = new List<ItemDescriptor2>
		{
			new ItemDescriptor2(StringDecoder2.GetString(1580717771), this.lastLocation),
			ItemDescriptor2.CreateDescribed<HyperlinkHistory.WWHyperlinkHistoryType>(StringDecoder2.GetString(1580717790), this.historyType)
		}.ToArray();
		return result;
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		foreach (TextBoxWriter link in this.links)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717644), (IResources)link));
		}
		return list.ToArray();
	}

	internal enum WWHyperlinkHistoryType
	{
		/// <summary>
		/// The Description attributes give the two members the texts "0" and "1".
		/// </summary>
		[Description("0")]
		NonViewedlink,
		[Description("1")]
		Viewedlink
	}
}
