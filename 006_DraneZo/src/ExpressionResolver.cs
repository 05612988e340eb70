/*
 * Handles begin and end operators whose names start with a key from a static prefix table.
 * BeginElement pushes a section of the matched kind onto the depth tracker. It then sets a scale
 * read from a static table by section depth and saves that scale on a stack. EndElement pops the
 * section, ends the layout and sets the scale to the value popped from the stack. Load registers
 * this instance under every prefix key, and both static tables have no initializer here.
 */
using System.Collections.Generic;

internal sealed class ExpressionResolver : ResourceScope4
{
	private sealed class HandlerEntry
	{
		private string key;

		private TextMode.TextModeKind handler;

		internal HandlerEntry(string modifier, TextMode.TextModeKind language)
		{
			SetKey(modifier);
			SetHandler(language);
		}

		internal string GetKey()
		{
			return key;
		}

		internal void SetKey(string modifier)
		{
			key = modifier;
		}

		internal TextMode.TextModeKind GetHandler()
		{
			return handler;
		}

		internal void SetHandler(TextMode.TextModeKind value)
		{
			handler = value;
		}
	}

	private Stack<float> scaleStack = new Stack<float>();

	private static float[] scales;

	private static readonly Dictionary<string, TextMode.TextModeKind> handlers;

	internal ExpressionResolver(ITextProcessor input, AttributeNamespace context, List<string> savedRenderState, List<string> savedGraphicsState)
		: base(input, context, savedRenderState, savedGraphicsState)
	{
	}

	internal override string BeginElement(string operatorName, string operands)
	{
		if (!GetDepthTracker().Page.HasContent())
		{
			GetDepthTracker().ClearBlocks(true);
		}
		GetDepthTracker().IsBold = true;
		// operatorName must start with a handler key. FindEntry returns null otherwise, and
		// entry.GetHandler() on the next line would then dereference it.
		HandlerEntry entry = FindEntry(operatorName);
		GetDepthTracker().PushSection(entry.GetHandler());
		float rotation = GetDepthTracker().Rotation;
		// A Rotation exactly equal to float.MinValue gives offset 0, and any other value gives 2.
		// For example, a sample of 10 with any other rotation yields a scale of 12.
		float offset = (rotation.Equals(float.MinValue) ? 0f : 2f);
		// SectionCount - 1 is the zero-based depth of the section just pushed, so the first
		// section reads scales[0].
		float scale = LayoutUtils.ReadSample(scales, GetDepthTracker().SectionCount - 1);
		GetDepthTracker().SetScale(scale + offset);
		// Pushed so that the matching EndElement can take the scale from the stack.
		scaleStack.Push(scale + offset);
		return LayoutUtils.TrimAfterMarker(operands);
	}

	internal override string EndElement(string operatorName)
	{
		if (!GetDepthTracker().Page.HasContent())
		{
			GetDepthTracker().ClearBlocks(true);
		}
		GetDepthTracker().PopSection();
		GetDepthTracker().EndLayout();
		if (GetDepthTracker().GetActiveBlock() == null)
		{
			GetDepthTracker().SetBlockActive(false);
		}
		_ = GetDepthTracker().Rotation;
		// The guard leaves the scale unchanged when EndElement runs with an empty stack, instead
		// of throwing on Pop.
		if (scaleStack.Count > 0)
		{
			GetDepthTracker().SetScale(scaleStack.Pop());
		}
		return LayoutUtils.TrimAfterMarker(operatorName);
	}

	internal override void Load(Dictionary<string, ResourceScope4> dictionary)
	{
		// Dictionary.Add throws ArgumentException for a key that is already present, so each
		// prefix can be registered by only one resolver.
		foreach (string key in handlers.Keys)
		{
			dictionary.Add(key, this);
		}
	}

	private static HandlerEntry FindEntry(string operatorName)
	{
		// When several keys are prefixes of the same name, the dictionary's enumeration order
		// decides which one wins.
		foreach (KeyValuePair<string, TextMode.TextModeKind> item in handlers)
		{
			if (operatorName.StartsWith(item.Key))
			{
				return new HandlerEntry(item.Key, item.Value);
			}
		}
		return null;
	}
}
