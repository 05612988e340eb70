/*
 * A filter node whose children come entirely from a ValueRenderer. WriteChildren hands the writer
 * to the renderer, and the node name comes from a decoded string.
 */
using System.Runtime.InteropServices;

#nullable enable

[ComVisible(true)]
[ScopeAttribute(ElementKind.Included)]
internal sealed class ChannelHandler : ExcludingFilterBase
{
	private readonly ValueRenderer renderer;

	private ChannelHandler(Exporter exporter, ValueRenderer valueRenderer) : base(exporter)
	{
		renderer = valueRenderer;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268279);
	}

	/// <summary>
	/// Factory for the private constructor. The renderer is stored as given and is used on every
	/// WriteChildren call.
	/// </summary>
	internal static ChannelHandler Create(Exporter exporter, ValueRenderer valueRenderer)
	{
		Exporter source = exporter;
		ValueRenderer target = valueRenderer;
		ChannelHandler result = new ChannelHandler(source, target);
		return result;
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		ChannelHandler handler = this;
		handler.renderer.WriteTo(writer);
	}
}
