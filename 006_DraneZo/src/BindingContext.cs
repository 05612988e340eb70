/*
 * Bundles the state used while resolving one binding: a frame, an ancestor finder, a descriptor
 * range and stored options. The descriptor and options are fixed at construction, the chain view
 * is built lazily, and CreateOptions asks the finder again on every call instead of returning the
 * stored options.
 */
using System;

internal sealed class BindingContext
{
	private readonly AncestorFinder finder;

	private readonly Frame2 frame;

	private SourceRange descriptor;

	private ScriptValue2 options;

	private readonly Lazy<ChainEntryList> view;

	internal BindingContext(Frame2 context, AncestorFinder annotatedAnnotation, SourceRange flags, ScriptValue2 defaultStyles)
	{
		frame = context;
		finder = annotatedAnnotation;
		SetDescriptor(flags);
		SetOptions(defaultStyles);
		// The view is built from finder.StartNode on the first GetView call and then cached, so
		// later changes to the start node are not seen.
		view = new Lazy<ChainEntryList>(() => new ChainEntryList(GetStartNode()));
	}

	private DataValueBase GetStartNode()
	{
		return finder.StartNode;
	}

	internal string GetElementName()
	{
		if (frame == null)
		{
			return StringDecoder2.GetString(1579512474);
		}
		return frame.ToString();
	}

	internal SourceRange? FindLinkedDescriptor()
	{
		if (frame != null && frame.Source.esxq != null && frame.Source.esxq.ezjo is ElementBase)
		{
			return ((ElementBase)frame.Source.esxq.ezjo).gpjz;
		}
		return null;
	}

	internal SourceRange GetDescriptor()
	{
		return descriptor;
	}

	private void SetDescriptor(SourceRange value)
	{
		descriptor = value;
	}

	internal ChainEntryList GetView()
	{
		return view.Value;
	}

	internal ScriptValue2 CreateOptions()
	{
		return finder.FindAncestor().GetPrevious();
	}

	internal ScriptValue2 GetOptions()
	{
		return options;
	}

	private void SetOptions(ScriptValue2 value)
	{
		options = value;
	}
}
