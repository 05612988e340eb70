/*
 * Handles the alignment tags: each registered tag prefix maps to an alignment kind, and opening a
 * tag switches the shared TextState to that alignment, a fixed indent and one deeper nesting
 * level. Closing returns to the default alignment and pops the indent saved at open. Opens and
 * closes must pair so saved indents come back innermost first.
 */
using System.Collections.Generic;

internal sealed class AlignmentTagHandler : RouteHandlerBase
{
	/// <summary>
	/// Pairs the matched tag key with its alignment; FindMatch builds a new one per lookup.
	/// </summary>
	private sealed class AlignmentMatch
	{
		private string Prefix;

		private AlignmentKind Alignment;

		internal AlignmentMatch(string prefix, AlignmentKind alignment)
		{
			SetPrefix(prefix);
			SetAlignment(alignment);
		}

		internal string GetPrefix()
		{
			return Prefix;
		}

		internal void SetPrefix(string value)
		{
			Prefix = value;
		}

		internal AlignmentKind GetAlignment()
		{
			return Alignment;
		}

		internal void SetAlignment(AlignmentKind value)
		{
			Alignment = value;
		}
	}

	/// <summary>
	/// Three keys, each with a different alignment, matched as prefixes by FindMatch and registered
	/// by RegisterTags.
	/// </summary>
	private static Dictionary<string, AlignmentKind> AlignmentByTag = new Dictionary<string, AlignmentKind>
	{
		{
			StringTable.GetString(243314432),
			AlignmentKind.Center
		},
		{
			StringTable.GetString(244362364),
			AlignmentKind.LeftJustified
		},
		{
			StringTable.GetString(244362252),
			AlignmentKind.RightJustified
		}
	};

	/// <summary>
	/// Holds the indent that was in force before each open.
	/// </summary>
	private Stack<float> OffsetStack;

	internal AlignmentTagHandler(RenderContext context, TextState state, List<string> openTags, List<string> closeTags)
		: base(context, state, openTags, closeTags)
	{
		OffsetStack = new Stack<float>();
	}

	internal override string OpenTag(string tag, string text)
	{
		AlignmentMatch match = FindMatch(tag);
		// A break is queued unless the line already ended with a break and holds no text, so the
		// block starts on its own line without adding an empty one.
		if (GetState().GetLineState().HasText() || !GetState().GetLineState().HasBreak())
		{
			GetState().SetLineBreakPending(true);
		}
		float indent = GetState().GetIndent();
		// float.MinValue marks an unset indent: unset gives an indent of 8, any set indent gives
		// 10, whatever its value.
		float offset = ((indent == float.MinValue) ? 0f : 2f);
		OffsetStack.Push(indent);
		GetState().SetIndent(8f + offset);
		GetState().GetLineState().SetHasText(false);
		GetState().SetBlockAlignment(match.GetAlignment());
		GetState().SetAlignment(match.GetAlignment());
		TextState state = GetState();
		int level = state.GetNestingLevel();
		// CloseTag decrements this, so every open needs a matching close.
		state.SetNestingLevel(level + 1);
		return TextHelper.Normalize(text);
	}

	internal override string CloseTag(string tag)
	{
		// Here a break is queued only when the line has neither text nor a break.
		if (!GetState().GetLineState().HasText() && !GetState().GetLineState().HasBreak())
		{
			GetState().SetLineBreakPending(true);
		}
		AlignmentKind alignment = GetState().GetDefaultAlignment();
		GetState().SetAlignment(alignment);
		TextState state = GetState();
		int level = state.GetNestingLevel();
		state.SetNestingLevel(level - 1);
		GetState().GetIndent();
		// Opens push the previous indent each; the guard keeps an unmatched close from popping an empty
		// stack, which would throw.
		if (OffsetStack.Count > 0)
		{
			GetState().SetIndent(OffsetStack.Pop());
		}
		return TextHelper.Normalize(tag);
	}

	internal override void RegisterTags(Dictionary<string, RouteHandlerBase> handlers)
	{
		foreach (string key in AlignmentByTag.Keys)
		{
			// Dictionary.Add throws if the same key is already registered.
			handlers.Add(key, this);
		}
	}

	private static AlignmentMatch FindMatch(string tag)
	{
		foreach (KeyValuePair<string, AlignmentKind> item in AlignmentByTag)
		{
			// The first key in enumeration order that prefixes the tag wins.
			if (tag.StartsWith(item.Key))
			{
				AlignmentMatch match = new AlignmentMatch(item.Key, item.Value);
				return match;
			}
		}
		return null;
	}
}
