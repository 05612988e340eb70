internal sealed partial class BoxLayoutHelper
{
	/// <summary>
	/// Packages the layout arguments into a LayoutEnumerator and hands it back as a lazy sequence
	/// of (node, line) pairs. No layout work is done in this call; the arguments are only stored.
	/// The enumerator starts in state -2, which GetEnumerator checks before reusing this same
	/// instance.
	/// </summary>
	[global::System.Runtime.CompilerServices.IteratorStateMachine(typeof(LayoutEnumerator))]
	public static global::System.Collections.Generic.IEnumerable<global::System.Tuple<LayoutNode, LineBox>> EnumerateLayoutResults(LayoutContext context, ContainerNode container, LayoutUnit availableWidth, LayoutUnit maxWidth, LineBox line, LayoutNode parent, StyleContext style, global::System.Collections.Generic.List<ChildSource> floats, global::System.Collections.Generic.List<ChildSource> leftFloats, global::System.Collections.Generic.List<ChildSource> rightFloats, LayoutOptions options, global::System.Collections.Generic.List<char> characters, bool isPaginated)
	{
		// The public fields filled below are copied into private fields by GetEnumerator, so every
		// enumeration starts from these argument values.
		LayoutEnumerator enumerator = new LayoutEnumerator(-2);
		enumerator.Context = context;
		enumerator.Container = container;
		enumerator.AvailableWidth = availableWidth;
		enumerator.MaxWidth = maxWidth;
		enumerator.Line = line;
		enumerator.Parent = parent;
		enumerator.Style = style;
		enumerator.Floats = floats;
		enumerator.LeftFloats = leftFloats;
		enumerator.RightFloats = rightFloats;
		enumerator.Options = options;
		enumerator.Characters = characters;
		enumerator.IsPaginated = isPaginated;
		return enumerator;
	}

	/// <summary>
	/// Sets the inline size of a content node through __n4e68fb396a8c04bc207d6ea7 and returns the
	/// same node. It uses the intrinsic pair from __ncaddc9b1a03ea07a8fee57a6 and the ratio from
	/// euuu. The first block runs only when both __n82378ac50b0b5df39042e822 and
	/// __na20a547de30e6eeb225ef8a0 report exbf. The second block runs whenever
	/// __na20a547de30e6eeb225ef8a0 still reports exbf after that. The force argument is not read
	/// here.
	/// </summary>
	public static LayoutNode ApplyInlineSizing(LayoutNode node, StyleContext style, LayoutNode parent, bool force)
	{
		ContentNode content = (ContentNode)node;
		// The intrinsic pair is derived from the node's style value cpnc. Either part may be null,
		// and every branch below tests HasValue before using it.
		global::System.Tuple<float?, float?> intrinsicSize = content
			.__nda7089fb12467c6d70d2f665()
			.__ncaddc9b1a03ea07a8fee57a6((float)node.__ndf841c751ee614520df007cc().cpnc());
		float? intrinsicWidth = intrinsicSize.Item1;
		float? intrinsicHeight = intrinsicSize.Item2;
		// An intrinsic width wins outright. Without one, an intrinsic height times the ratio is
		// used, for example 80 × 1.5 = 120. With a ratio but no height, LayoutEngine.dbpx is left
		// to decide. With no ratio and no width, nothing is written here and the fallbacks below
		// apply.
		if (node.__n82378ac50b0b5df39042e822().exbf())
		{
			if (node.__na20a547de30e6eeb225ef8a0().exbf())
			{
				if (intrinsicWidth.HasValue)
				{
					node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)intrinsicWidth.Value);
				}
				else if (content.__nda7089fb12467c6d70d2f665().euuu().HasValue)
				{
					if (intrinsicHeight.HasValue)
					{
						node.__n4e68fb396a8c04bc207d6ea7(
							(LayoutUnit)(intrinsicHeight.Value * content.__nda7089fb12467c6d70d2f665().euuu().Value)
						);
					}
					else
					{
						LayoutEngine.dbpx(node, parent, false, false);
					}
				}
			}
		}
		// Falls back in this order: __n82378ac50b0b5df39042e822 times the ratio (100 × 1.5 = 150),
		// then the intrinsic width, then the smaller of LayoutDefaults.afnr and style.bgkd().
		if (node.__na20a547de30e6eeb225ef8a0().exbf())
		{
			if (content.__nda7089fb12467c6d70d2f665().euuu().HasValue)
			{
				node.__n4e68fb396a8c04bc207d6ea7(
					(LayoutUnit)((float)node.__n82378ac50b0b5df39042e822() * content.__nda7089fb12467c6d70d2f665().euuu().Value)
				);
			}
			else if (intrinsicWidth.HasValue)
			{
				node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)intrinsicWidth.Value);
			}
			else
			{
				// Math.Min caps the default so it never exceeds the value style.bgkd() returns.
				node.__n4e68fb396a8c04bc207d6ea7(
					(LayoutUnit)global::System.Math.Min((float)LayoutDefaults.afnr, style.bgkd())
				);
			}
		}
		return node;
	}
	/// <summary>
	/// Sets the block size through __n96249e9edf11b1842362ecf2 and returns the node. The force and
	/// isFinal flags are not read. The second if/else chain runs after the first and can overwrite
	/// what the first chain wrote.
	/// </summary>
	public static LayoutNode ApplyBlockSizing(LayoutNode node, StyleContext style, bool force, bool isFinal)
	{
		ContentNode content = (ContentNode)node;
		// Only the second item of the intrinsic pair, and the ratio, are used here.
		global::System.Tuple<float?, float?> intrinsicSize = content.__nda7089fb12467c6d70d2f665().__ncaddc9b1a03ea07a8fee57a6((float)node.__ndf841c751ee614520df007cc().cpnc());
		float? intrinsicHeight = intrinsicSize.Item2;
		float? aspectRatio = content.__nda7089fb12467c6d70d2f665().euuu();
		// When both dimensions report exbf, the intrinsic height is written, or LayoutUnit.exar
		// when there is none. With a ratio, the height is __na20a547de30e6eeb225ef8a0 divided by
		// the ratio. The ratio must be non-zero so the division is never by zero.
		if (node.__n82378ac50b0b5df39042e822().exbf() && node.__na20a547de30e6eeb225ef8a0().exbf())
		{
			node.__n96249e9edf11b1842362ecf2(intrinsicHeight.HasValue ? (LayoutUnit)intrinsicHeight.Value : LayoutUnit.exar);
		}
		else if (node.__n82378ac50b0b5df39042e822().exbf() && aspectRatio.HasValue && aspectRatio.Value != 0f)
		{
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)((float)node.__na20a547de30e6eeb225ef8a0() / aspectRatio.Value));
		}
		// Cases are taken in order: both dimensions exbf with an intrinsic height; then a non-zero
		// ratio (300 / 1.5 = 200); then an intrinsic height alone; then a default. The default is
		// the smaller of LayoutDefaults.afns and half of style.bgkd().
		if (node.__n82378ac50b0b5df39042e822().exbf() && node.__na20a547de30e6eeb225ef8a0().exbf() && intrinsicHeight.HasValue)
		{
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)intrinsicHeight.Value);
		}
		else if (aspectRatio.HasValue && aspectRatio.Value != 0f && node.__n82378ac50b0b5df39042e822().exbf())
		{
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)((float)node.__na20a547de30e6eeb225ef8a0() / aspectRatio.Value));
		}
		else if (node.__n82378ac50b0b5df39042e822().exbf() && intrinsicHeight.HasValue)
		{
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)intrinsicHeight.Value);
		}
		else if (node.__n82378ac50b0b5df39042e822().exbf())
		{
			// Example: with bgkd() at 40, the default is at most 20.
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)global::System.Math.Min((float)LayoutDefaults.afns, style.bgkd() / 2f));
		}
		return node;
	}
	/// <summary>
	/// Lays out one child and returns it with the line box it produced. The line box is null on the
	/// in-place path. Cloneable nodes whose __nc9056438f997eec74fcbbcba is true are adjusted in
	/// place; other cloneable nodes are laid out as a copy through LayoutClone. ImageNode instances
	/// are laid out as inline groups, and any other node kind throws.
	/// </summary>
	public static global::System.Tuple<LayoutNode, LineBox> LayoutChild(LayoutContext context, LayoutNode node, LayoutUnit offset, float availableWidth, LineBox line, LayoutNode parent, StyleContext style, global::System.Collections.Generic.List<ChildSource> floats, global::System.Collections.Generic.List<ChildSource> leftFloats, global::System.Collections.Generic.List<ChildSource> rightFloats)
	{
		LineBox resultLine = null;
		// In both cloneable branches, the value computed by __n8a0baa034a365dcc95511c45 is stored
		// through __ndf99fe2e641acc3212e24a92. On the clone path it is stored on the laid-out
		// copy, not on the original node.
		if (node.__n7fb8d420f9d1a33a96ca05e5())
		{
			CloneableNode cloneable = (CloneableNode)node;
			if (cloneable.__nc9056438f997eec74fcbbcba())
			{
				LayoutDefaults.afnx(node);
				node.__ndf99fe2e641acc3212e24a92(new float?(cloneable.__nda7089fb12467c6d70d2f665().__n8a0baa034a365dcc95511c45(node)));
			}
			else
			{
				// LayoutClone lays out a copy, so the value must be stored on cloneResult.Item1
				// for the caller to see it.
				global::System.Tuple<LayoutNode, LineBox> cloneResult = LayoutClone(context, cloneable, line, availableWidth, parent, style, floats, leftFloats, rightFloats);
				cloneResult.Item1.__ndf99fe2e641acc3212e24a92(
					new float?(cloneable
					.__nda7089fb12467c6d70d2f665()
					.__n8a0baa034a365dcc95511c45(cloneResult.Item1))
				);
				return cloneResult;
			}
		}
		else
		{
			// Before inline layout, mvw.ddui receives the parent's two dimension values as a
			// tuple, but only when __n55e5117a19cd17ed29edd185 is true. The node is then cast to
			// GroupNode.
			if (node is ImageNode)
			{
				if (node.__n55e5117a19cd17ed29edd185())
				{
					mvw.ddui(context, (GroupNode)node, global::System.Tuple.Create<LayoutUnit, LayoutUnit>(
						parent.__na20a547de30e6eeb225ef8a0(),
						parent.__n82378ac50b0b5df39042e822()
					));
				}
				return LayoutAsInline(context, node, offset, availableWidth, line, parent, style, floats, leftFloats, rightFloats);
			}
			// Any node that is neither cloneable nor an ImageNode is rejected with
			// ArgumentException.
			throw new global::System.ArgumentException();
		}
		return global::System.Tuple.Create<LayoutNode, LineBox>(node, resultLine);
	}
	/// <summary>
	/// Fits as much of the text from startIndex as will go into availableWidth. Returns a sized
	/// copy of the node, or null if nothing fits. The returned index is absolute (relative position
	/// plus startIndex), and the flag says whether non-space text is left. Empty remaining text, or
	/// a cpnc equal to LayoutUnit.exas, returns (null, null, false) without shaping.
	/// </summary>
	public static global::System.Tuple<TextNode, int?, bool> LayoutLineBreak(LayoutContext context, TextNode node, LayoutUnit availableWidth, int startIndex, bool isFirst)
	{
		LayoutUnit fontSize = node.__ndf841c751ee614520df007cc().cpnc();
		string text = node.__n53557df7a3cc297b0552e8ff().Substring(startIndex);
		// Callers must pass startIndex no larger than the text length. Substring throws otherwise,
		// and an index equal to the length yields the empty-text result.
		if (fontSize == LayoutUnit.exas
			|| text.Length == 0)
		{
			return new global::System.Tuple<TextNode, int?, bool>(null, null, false);
		}
		TextLayoutResult result = TextShaper.amkl(text, node.__ndf841c751ee614520df007cc(), context, availableWidth, node.__n821920c50183223e0b89a535(), false, isFirst);
		TextShaper.ShapeRun run = result.efxe();
		int breakIndex = result.efxg();
		int? nextIndex = result.efxi();
		float width = result.efxk();
		float height = result.efxm();
		float baseline = result.efxo();
		string fittedText = run.amkx();
		string remainder = string.Empty;
		if (nextIndex.HasValue)
		{
			// The remainder spans from the break point to the next start index. Only its non-space
			// content matters, for hasMore below.
			remainder = text.Substring(breakIndex, nextIndex.Value - breakIndex);
		}
		breakIndex = text.Substring(0, breakIndex).Length;
		if (breakIndex > 0)
		{
			// __n6fa4edeb360c3791b8babd97 returns the node that holds the fitted text. All sizing
			// below is applied to that returned node.
			node = node.__n6fa4edeb360c3791b8babd97(fittedText);
			node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)width);
			node.__n983a24c6092b5e0f71ad50c1(run);
			node.__n8442edc8f94d6138317d27b9(result.efxq());
			node.__n96249e9edf11b1842362ecf2((LayoutUnit)height);
			// Half the difference between the line metric and the shaped height goes on each side.
			// Example: metric 24, height 18 gives 3 above and 3 below.
			float padding = (GetBaselineMetrics(node.__ndf841c751ee614520df007cc(), context).Item1 - height) / 2f;
			node.__n1bc9430f749b05a71059b105((LayoutUnit)padding);
			node.__na60e91d17f7d6528d5f552f3((LayoutUnit)padding);
			node.__ndf99fe2e641acc3212e24a92(new float?(baseline));
			// The baseline is stored first and then read back through __n939a9f2e82165cb8ea2b6d31
			// so the top padding just set can be added. If the read-back is null, the stored value
			// becomes null.
			float? offset = node.__n939a9f2e82165cb8ea2b6d31();
			float paddingTop = (float)node.__nfaec74b4d8ffb9b2ea91b0be();
			node.__ndf99fe2e641acc3212e24a92(
				offset.HasValue
				? new float?(offset.Value + paddingTop)
				: null
			);
		}
		else
		{
			node = null;
		}
		bool hasMore;
		// With no next index, the text was consumed and there is nothing more.
		if (!nextIndex.HasValue)
		{
			hasMore = false;
		}
		else
		{
			// hasMore stays false when the break falls exactly at the next index, or when only
			// spaces lie between them.
			hasMore = breakIndex != nextIndex.Value
				&& remainder.Trim(' ').Length != 0;
			// Shaping works on the substring, so the index is converted back to the full text.
			// Example: startIndex 10 and relative 5 give 15.
			nextIndex = nextIndex + startIndex;
		}
		return new global::System.Tuple<TextNode, int?, bool>(node, nextIndex, hasMore);
	}
	/// <summary>
	/// Reports whether a subtree has text that TextShaper.amkj accepts, given style value cptv.
	/// Only display modes 0, 2 and 3 count. Nodes whose __n6acebd23ba8344b2ec18b7d5 is true stop
	/// the search with false. Groups in those modes are searched recursively, and the first match
	/// ends the search.
	/// </summary>
	private static bool HasJustifiableContent(LayoutNode node)
	{
		DisplayMode mode = node.__ndf841c751ee614520df007cc().cppl();
		bool isInline = mode == (DisplayMode)0
			|| mode == (DisplayMode)2
			|| mode == (DisplayMode)3;
		if (node.__n6acebd23ba8344b2ec18b7d5())
		{
			return false;
		}
		if (node is TextNode)
		{
			return isInline && TextShaper.amkj(((TextNode)node).__n53557df7a3cc297b0552e8ff(), node.__ndf841c751ee614520df007cc().cptv());
		}
		if (node is GroupNode)
		{
			if (isInline)
			{
				foreach (LayoutNode child in node.__n72b81138f1eca767308afa8e())
				{
					if (HasJustifiableContent(child))
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}
		return false;
	}
	/// <summary>
	/// Places the positioned children of a container or block relative to the given baseline.
	/// Returns (lowest bottom, highest top) in that order; both are null when nothing counts.
	/// Children with modes 6 or 7, and non-positioned children whose __nfae7fa70b1052dba04fb8896 is
	/// true, are appended to deferred for the caller.
	/// </summary>
	public static global::System.Tuple<float?, float?> ComputeFloatPositions(LayoutNode node, global::System.Collections.Generic.List<LayoutNode> deferred, LayoutUnit baseline)
	{
		float? maxBottom = null;
		float? minTop = null;
		// Only ContainerNode and BlockNode have children to place. Other nodes return two nulls.
		if (!(node is ContainerNode) && !(node is BlockNode))
		{
			return new global::System.Tuple<float?, float?>(maxBottom, minTop);
		}
		// Children whose __n9aa3d6a2dfcffacd4f1a6062 is false are not positioned here at all.
		foreach (LayoutNode child in node.__n72b81138f1eca767308afa8e())
		{
			if (!child.__n9aa3d6a2dfcffacd4f1a6062())
			{
				if (child.__nfae7fa70b1052dba04fb8896())
				{
					deferred.Add(child);
				}
				continue;
			}
			// The style value cpoj picks how the child's baseline is found. exbk(0) uses the
			// baseline as is. exbk(1), exbk(4) and exbk(5) derive it from the line or parent box.
			// exbk(6) and exbk(7) use zero. Anything else is treated as a length or percentage.
			LayoutUnit position = child.__ndf841c751ee614520df007cc().cpoj();
			LayoutUnit childBaseline;
			if (position.exbk(0))
			{
				childBaseline = baseline;
			}
			else if (position.exbk(1))
			{
				// Centres the child in the line. Example: cpnc 16 × cpxo 1.5 gives 24; with child
				// height 10 and baseline 100, the line top is 100 − 17 = 83.
				LayoutUnit lineHeight = node.__ndf841c751ee614520df007cc().cpnc() * (LayoutUnit)node.__ndf841c751ee614520df007cc().cpxo();
				LayoutUnit lineTop = baseline - (LayoutUnit)((float)(lineHeight + child.__nd68e26bbeaa301626b767c83()) / 2f);
				float? childOffset = child.__n939a9f2e82165cb8ea2b6d31();
				childBaseline = childOffset.HasValue ? lineTop + (LayoutUnit)childOffset.Value : (LayoutUnit)0;
			}
			else if (position.exbk(4))
			{
				// The parent's top is the baseline minus the parent's offset plus three edge
				// values. A parent with a null offset gives a null top, and .Value then throws.
				float? parentOffset = node.__n939a9f2e82165cb8ea2b6d31();
				LayoutUnit? parentTop = parentOffset.HasValue
					? baseline - (LayoutUnit)parentOffset.Value + node.__nfaec74b4d8ffb9b2ea91b0be() + node.__n9dcc3ebc283cd76580d84ae0() + node.__n77dd010cf8c3a9d1f4d8cc4b()
					: (LayoutUnit?)null;
				LayoutUnit contentTop = parentTop.Value;
				float? childOffset = child.__n939a9f2e82165cb8ea2b6d31();
				childBaseline = childOffset.HasValue ? contentTop + (LayoutUnit)childOffset.Value : (LayoutUnit)0;
			}
			else if (position.exbk(5))
			{
				float? parentOffset = node.__n939a9f2e82165cb8ea2b6d31();
				// The parent's bottom adds __n82378ac50b0b5df39042e822 to the same top sum. The
				// child is placed so its __nd68e26bbeaa301626b767c83 extent ends there.
				LayoutUnit parentBottom = baseline - (LayoutUnit)(parentOffset.HasValue ? parentOffset.Value : 0f) + node.__nfaec74b4d8ffb9b2ea91b0be() + node.__n9dcc3ebc283cd76580d84ae0() + node.__n77dd010cf8c3a9d1f4d8cc4b() + node.__n82378ac50b0b5df39042e822();
				LayoutUnit childTop = parentBottom - child.__nd68e26bbeaa301626b767c83();
				float? childOffset = child.__n939a9f2e82165cb8ea2b6d31();
				childBaseline = childTop + (LayoutUnit)(childOffset.HasValue ? childOffset.Value : 0f);
			}
			else if (position.exbk(6)
				|| position.exbk(7))
			{
				childBaseline = (LayoutUnit)0;
			}
			else
			{
				// When exbi() is true, the value is a percentage of the node's
				// __n82378ac50b0b5df39042e822. Example: 50 with 40 gives 20, so the child baseline
				// is baseline − 20.
				float resolved = position.exbi()
					? (float)((LayoutUnit)(float)position * node.__n82378ac50b0b5df39042e822() / (LayoutUnit)100f)
					: (float)position;
				childBaseline = baseline - (LayoutUnit)resolved;
			}
			float? offset = child.__n939a9f2e82165cb8ea2b6d31();
			// Every positioned child must have a __n939a9f2e82165cb8ea2b6d31 value, because .Value
			// is read without a check.
			LayoutUnit top = childBaseline - (LayoutUnit)offset.Value;
			// ImageNode and ReplacedNode are moved by a delta from their current
			// __n9200582809b0e9d58d9e90fd. Other nodes get the absolute top written directly.
			if (child is ImageNode || child is ReplacedNode)
			{
				child.__n180b46c7b6fb7e066b49f223(0f, (float)(top - child.__n9200582809b0e9d58d9e90fd()), false, false);
			}
			else
			{
				child.__n2eceef91b3da2f4e002ee9b7(top);
			}
			// Children in modes 6 or 7 are placed but left out of the extents and handed to the
			// caller through deferred.
			if (position.exbk(6)
				|| position.exbk(7))
			{
				deferred.Add(child);
			}
			else
			{
				LayoutUnit bottom = top + child.__nd68e26bbeaa301626b767c83();
				// Nodes flagged with NodeFlags.kfj.cpfj do not widen the extents, but their block
				// descendants below are still searched.
				if (!child.__n33dcaf38a3be272c23be5bad().epdk(NodeFlags.kfj.cpfj))
				{
					if (!minTop.HasValue
						|| top < (LayoutUnit)minTop.Value)
					{
						minTop = new float?((float)top);
					}
					if (!maxBottom.HasValue
						|| bottom > (LayoutUnit)maxBottom.Value)
					{
						maxBottom = new float?((float)bottom);
					}
				}
				// Nested blocks are searched against the child's own baseline, and their extents
				// are merged with the ones found here.
				if (child is BlockNode)
				{
					global::System.Tuple<float?, float?> nested = ComputeFloatPositions(child, deferred, childBaseline);
					float? nestedBottom = nested.Item1;
					float? nestedTop = nested.Item2;
					if (nestedTop != null
						&& (nestedTop < minTop || minTop == null))
					{
						minTop = nestedTop;
					}
					if (nestedBottom != null
						&& (nestedBottom > maxBottom || maxBottom == null))
					{
						maxBottom = nestedBottom;
					}
				}
			}
		}
		return new global::System.Tuple<float?, float?>(maxBottom, minTop);
	}
	/// <summary>
	/// Same as ComputeFloatPositions, but also counts the node's own box, from baseline − offset
	/// (or 0 when there is no offset) down by __nd68e26bbeaa301626b767c83. Returns (lowest bottom,
	/// highest top).
	/// </summary>
	public static global::System.Tuple<float?, float?> ComputeFloatExtents(LayoutNode node, global::System.Collections.Generic.List<LayoutNode> deferred, float baseline)
	{
		global::System.Tuple<float?, float?> extents = ComputeFloatPositions(node, deferred, (LayoutUnit)baseline);
		float? maxBottom = extents.Item1;
		float? minTop = extents.Item2;
		float? offset = node.__n939a9f2e82165cb8ea2b6d31();
		float top = offset.HasValue ? baseline - offset.Value : 0f;
		LayoutUnit bottom = (LayoutUnit)top + node.__nd68e26bbeaa301626b767c83();
		// A node flagged kfj.cpfj adds its own box only when no descendant contributed. This way
		// the result is never (null, null) for a node that was measured.
		if (!node.__n33dcaf38a3be272c23be5bad().epdk(NodeFlags.kfj.cpfj)
			|| (!minTop.HasValue && !maxBottom.HasValue))
		{
			if (!minTop.HasValue
				|| top < minTop.Value)
			{
				minTop = new float?(top);
			}
			if (!maxBottom.HasValue
				|| bottom > (LayoutUnit)maxBottom.Value)
			{
				maxBottom = new float?((float)bottom);
			}
		}
		return new global::System.Tuple<float?, float?>(maxBottom, minTop);
	}
	/// <summary>
	/// Moves a node down by offset. A BlockNode's top is rewritten, and its children move with it
	/// only when its cpoj reports mode 6 or 7. Other nodes are shifted through
	/// __n180b46c7b6fb7e066b49f223 with a horizontal delta of 0.
	/// </summary>
	public static void ShiftSubtree(LayoutNode node, float offset)
	{
		if (node is BlockNode)
		{
			node.__n2eceef91b3da2f4e002ee9b7(node.__n9200582809b0e9d58d9e90fd() + (LayoutUnit)offset);
			if (node.__ndf841c751ee614520df007cc().cpoj().exbk(6)
				|| node.__ndf841c751ee614520df007cc().cpoj().exbk(7))
			{
				foreach (LayoutNode child in node.__n72b81138f1eca767308afa8e())
				{
					ShiftSubtree(child, offset);
				}
			}
			return;
		}
		node.__n180b46c7b6fb7e066b49f223(0f, offset, false, false);
	}
	/// <summary>
	/// Returns true only when every BlockNode child, searched recursively, has none of twelve style
	/// values set (exbg true and not LayoutUnit.exas), and no other child has
	/// __n9aa3d6a2dfcffacd4f1a6062 true. A node with no children returns true.
	/// </summary>
	public static bool HasUnsizedContent(LayoutNode node)
	{
		foreach (LayoutNode child in node.__n72b81138f1eca767308afa8e())
		{
			// The recursive check runs first, so any deeper sized block ends the search before
			// this child's own values are read.
			if (child is BlockNode)
			{
				if (!HasUnsizedContent(child))
				{
					return false;
				}
				LayoutUnit value = child.__ndf841c751ee614520df007cc().cpqz();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cpqz() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprf();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprf() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprb();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprb() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprd();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprd() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cpqf();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cpqf() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cpqd();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cpqd() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cpqh();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cpqh() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cpqb();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cpqb() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprh();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprh() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprn();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprn() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprj();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprj() != LayoutUnit.exas)
				{
					return false;
				}
				value = child.__ndf841c751ee614520df007cc().cprl();
				if (value.exbg() && child.__ndf841c751ee614520df007cc().cprl() != LayoutUnit.exas)
				{
					return false;
				}
			}
			else if (child.__n9aa3d6a2dfcffacd4f1a6062())
			{
				// A non-block child that is positioned makes the content count as sized.
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Returns the horizontal offset that aligns a line node within availableWidth. Modes 4 and 5
	/// are first mapped to 0 or 1 by cppj direction 1. Mode 3 on the last line is treated the same
	/// way as mode 4. Modes 0, 6 and 7 give 0. Mode 3 spreads the space inside the line and also
	/// returns 0.
	/// </summary>
	public static float ComputeRemainingWidth(LayoutContext context, LayoutNode node, LayoutUnit availableWidth, bool isLastLine)
	{
		AlignmentMode alignment = node.__ndf841c751ee614520df007cc().cppf();
		bool isInline = node.__ndf841c751ee614520df007cc().cppl() == (DisplayMode)0
			|| node.__ndf841c751ee614520df007cc().cppl() == (DisplayMode)4
			|| node.__ndf841c751ee614520df007cc().cppl() == (DisplayMode)3;
		// Modes 4 and 5 are mirror images: direction 1 maps mode 4 to 1, and any other direction
		// maps it to 0. Mode 5 maps the other way round.
		if (alignment == (AlignmentMode)4)
		{
			alignment = ((node.__ndf841c751ee614520df007cc().cppj() == (TextDirection)1) ? ((AlignmentMode)1) : ((AlignmentMode)0));
		}
		else if (alignment == (AlignmentMode)5)
		{
			alignment = ((node.__ndf841c751ee614520df007cc().cppj() == (TextDirection)1) ? ((AlignmentMode)0) : ((AlignmentMode)1));
		}
		// On a last line, mode 3 does not spread space; it falls back as mode 4 would.
		if (alignment == (AlignmentMode)3 && isLastLine)
		{
			alignment = ((node.__ndf841c751ee614520df007cc().cppj() == (TextDirection)1) ? ((AlignmentMode)1) : ((AlignmentMode)0));
		}
		if (alignment == (AlignmentMode)0
			|| alignment == (AlignmentMode)6
			|| alignment == (AlignmentMode)7)
		{
			return 0f;
		}
		// Leftover space is never negative, and it is 0 when availableWidth equals
		// LayoutUnit.exas. Example: 300 available and a line of 200 leaves 100.
		float remaining = ((availableWidth == LayoutUnit.exas) ? 0f : global::System.Math.Max(0f, (float)(availableWidth - node.__na20a547de30e6eeb225ef8a0())));
		// Extra space is only spread for display modes 0, 4 and 3. Other modes get no spacing, yet
		// still return 0.
		if (alignment == (AlignmentMode)3)
		{
			if (isInline)
			{
				DistributeExtraSpace(context, node, remaining);
			}
			return 0f;
		}
		// Mode 2 splits the leftover evenly. In the example above, 100 becomes an offset of 50.
		if (alignment == (AlignmentMode)2)
		{
			remaining /= 2f;
		}
		return remaining;
	}
	/// <summary>
	/// Divides extra space evenly across the expansion points CountExpansionPoints finds. Example:
	/// 30 over 3 points gives 10 each. A count of 0 leaves the node unchanged and avoids dividing
	/// by zero.
	/// </summary>
	public static void DistributeExtraSpace(LayoutContext context, LayoutNode node, float extra)
	{
		int count = CountExpansionPoints(node);
		if (count != 0)
		{
			ApplySpacingRecursive(context, node, extra / count, 0f);
		}
	}
	/// <summary>
	/// Walks a subtree from left to right and returns the running offset. Each node is shifted by
	/// the space added before it. Text nodes then grow by spacing × their point count. Containers
	/// and blocks widen by what their children added, and other nodes are only moved. Example:
	/// spacing 10 and a text node with 2 points moves later siblings by 20.
	/// </summary>
	public static float ApplySpacingRecursive(LayoutContext context, LayoutNode node, float spacing, float offset)
	{
		if (node is TextNode)
		{
			TextNode textNode = node as TextNode;
			textNode.__nf5e7d3f9284e0799ed65d522(spacing);
			// The shift uses the offset carried in from earlier siblings, before this node's own
			// spacing is added.
			node.__n530d3145c07b9846fee7df44(node.__na54c0a5cb40e5411883318e3() + (LayoutUnit)offset);
			int count = CountExpansionPoints(node);
			// Text is reshaped with the spacing already stored and an unbounded width
			// (LayoutUnit.exau), so the new width includes the added space.
			if (count > 0)
			{
				TextLayoutResult result = TextShaper.amkl(textNode.__n53557df7a3cc297b0552e8ff(), node.__ndf841c751ee614520df007cc(), context, LayoutUnit.exau, textNode.__n821920c50183223e0b89a535(), false, true);
				TextShaper.ShapeRun run = result.efxe();
				result.efxi();
				float width = result.efxk();
				offset += spacing * count;
				node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)width);
				textNode.__n983a24c6092b5e0f71ad50c1(run);
				textNode.__n8442edc8f94d6138317d27b9(result.efxq());
			}
		}
		else
		{
			// The start offset is kept so only space added inside this node widens it. Space added
			// by earlier siblings only moved it.
			if (node is ContainerNode || node is BlockNode)
			{
				node.__n530d3145c07b9846fee7df44(node.__na54c0a5cb40e5411883318e3() + (LayoutUnit)offset);
				// Children with __n9aa3d6a2dfcffacd4f1a6062 true are skipped and receive no
				// spacing.
				float start = offset;
				foreach (LayoutNode child in node.__n72b81138f1eca767308afa8e())
				{
					if (child.__n9aa3d6a2dfcffacd4f1a6062())
					{
						offset = ApplySpacingRecursive(context, child, spacing, offset);
					}
				}
				node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)(float)(
					node.__na20a547de30e6eeb225ef8a0() + (LayoutUnit)offset - (LayoutUnit)start
				));
			}
			else
			{
				// Leaf nodes other than text are only moved horizontally, and the offset passes
				// through unchanged.
				node.__n180b46c7b6fb7e066b49f223(offset, 0f, false, false);
			}
		}
		return offset;
	}
	/// <summary>
	/// Lays out a copy of a cloneable node. The copy comes from __n0a74084b6277922a0d2440a8 and is
	/// prepared through its __nda7089fb12467c6d70d2f665 object. Four edge values reporting exbf are
	/// zeroed, the copy is sized by ArrangeNode, and LayoutEngine.dbpi then lays it out. The source
	/// node is not changed here.
	/// </summary>
	public static global::System.Tuple<LayoutNode, LineBox> LayoutClone(LayoutContext context, CloneableNode source, LineBox line, float availableWidth, LayoutNode parent, StyleContext style, global::System.Collections.Generic.List<ChildSource> floats, global::System.Collections.Generic.List<ChildSource> leftFloats, global::System.Collections.Generic.List<ChildSource> rightFloats)
	{
		CloneableNode clone = (CloneableNode)source.__n0a74084b6277922a0d2440a8();
		clone.__nda7089fb12467c6d70d2f665().__n6be1185901b14bb9bb1dfb32(context, clone, line, availableWidth, parent, style, floats, leftFloats, rightFloats);
		// Edge values reporting exbf become 0 before sizing, so ArrangeNode sees concrete numbers.
		if (clone.__nfaec74b4d8ffb9b2ea91b0be().exbf())
		{
			clone.__n1bc9430f749b05a71059b105((LayoutUnit)0);
		}
		if (clone.__n82ad1d6bee5cc8e6a08a8bb2().exbf())
		{
			clone.__n117f686d379a9b01def851ff((LayoutUnit)0);
		}
		if (clone.__n73ef489e4ae656299b008608().exbf())
		{
			clone.__n8e4a0c6fd18c556c038c866f((LayoutUnit)0);
		}
		if (clone.__n58f98c9cf2dd8108cf90b30b().exbf())
		{
			clone.__na60e91d17f7d6528d5f552f3((LayoutUnit)0);
		}
		ArrangeNode(clone, style, parent);
		return LayoutEngine.dbpi(context, clone, availableWidth, line, style, parent);
	}
	/// <summary>
	/// Sizes a node in place. When the style values cpng and cpni both report exbf, the size comes
	/// from intrinsic data: inline first, then block, then the min/max fit, in that order because
	/// each step reads the previous result. Otherwise ResolveInlineSize and ResolveBlockSize are
	/// used.
	/// </summary>
	public static void ArrangeNode(LayoutNode node, StyleContext style, LayoutNode parent)
	{
		if (node.__ndf841c751ee614520df007cc().cpng().exbf()
			&& node.__ndf841c751ee614520df007cc().cpni().exbf())
		{
			ApplyInlineSizing(node, style, parent, false);
			ApplyBlockSizing(node, style, false, false);
			ApplyAspectRatioFit(node);
			return;
		}
		ResolveInlineSize(node, style, parent);
		ResolveBlockSize(node, style);
	}
	/// <summary>
	/// Clamps a node's two dimensions into their min/max ranges while keeping their ratio where it
	/// can. Each dimension is classed as 2 (below min), 1 (above max) or 0 (in range). The maxima
	/// come from LayoutUnit.exbc of the min and the declared max.
	/// </summary>
	public static void ApplyAspectRatioFit(LayoutNode node)
	{
		LayoutUnit width = node.__na20a547de30e6eeb225ef8a0();
		LayoutUnit height = node.__n82378ac50b0b5df39042e822();
		LayoutUnit minWidth = node.__ne244f50dc19e1f194724636f();
		LayoutUnit minHeight = node.__na4404f4479b121ad21477f32();
		LayoutUnit maxWidth = LayoutUnit.exbc(minWidth, node.__ncc6b7acf880bc4b193d7bfdb());
		LayoutUnit maxHeight = LayoutUnit.exbc(minHeight, node.__n61ddd73add9f55b4ada7f195());
		// The classes are taken before the zero guard below, so a dimension equal to
		// LayoutUnit.exas is still compared at its real value.
		global::System.Tuple<int, int> state = global::System.Tuple.Create(
			(width < minWidth) ? 2 : ((width > maxWidth) ? 1 : 0),
			(height < minHeight) ? 2 : ((height > maxHeight) ? 1 : 0));
		// A dimension equal to LayoutUnit.exas is replaced by a tiny positive number, because both
		// dimensions are used as divisors below.
		if (width == LayoutUnit.exas)
		{
			width = (LayoutUnit)1E-06f;
		}
		if (height == LayoutUnit.exas)
		{
			height = (LayoutUnit)1E-06f;
		}
		// Only one dimension out of range: that dimension is set to its limit and the other is
		// scaled by the same ratio. Example: 400×200 with a max width of 200 gives 200, then 200 ×
		// 200 / 400 = 100, combined with minHeight through exbc.
		if (state.Equals(global::System.Tuple.Create(1, 0)))
		{
			node.__n4e68fb396a8c04bc207d6ea7(maxWidth);
			node.__n96249e9edf11b1842362ecf2(LayoutUnit.exbc(maxWidth * height / width, minHeight));
		}
		else if (state.Equals(global::System.Tuple.Create(2, 0)))
		{
			node.__n4e68fb396a8c04bc207d6ea7(minWidth);
			node.__n96249e9edf11b1842362ecf2(LayoutUnit.exbd(minWidth * height / width, maxHeight));
		}
		else if (state.Equals(global::System.Tuple.Create(0, 1)))
		{
			node.__n4e68fb396a8c04bc207d6ea7(LayoutUnit.exbc(maxHeight * width / height, minWidth));
			node.__n96249e9edf11b1842362ecf2(maxHeight);
		}
		else if (state.Equals(global::System.Tuple.Create(0, 2)))
		{
			node.__n4e68fb396a8c04bc207d6ea7(LayoutUnit.exbd(minHeight * width / height, maxWidth));
			node.__n96249e9edf11b1842362ecf2(minHeight);
		}
		else if (state.Equals(global::System.Tuple.Create(1, 1)))
		{
			// Both too large: the dimension with the smaller limit-to-value ratio is clamped, and
			// the other follows proportionally.
			if (maxWidth / width <= maxHeight / height)
			{
				node.__n4e68fb396a8c04bc207d6ea7(maxWidth);
				node.__n96249e9edf11b1842362ecf2(LayoutUnit.exbc(minHeight, maxWidth * height / width));
			}
			else
			{
				node.__n4e68fb396a8c04bc207d6ea7(LayoutUnit.exbc(minWidth, maxHeight * width / height));
				node.__n96249e9edf11b1842362ecf2(maxHeight);
			}
		}
		else if (state.Equals(global::System.Tuple.Create(2, 2)))
		{
			// Both too small: the comparison picks which dimension to set to its minimum, and the
			// other is scaled and combined with its opposite limit through exbd.
			if (minWidth / width <= minHeight / height)
			{
				node.__n4e68fb396a8c04bc207d6ea7(LayoutUnit.exbd(maxWidth, minHeight * width / height));
				node.__n96249e9edf11b1842362ecf2(minHeight);
			}
			else
			{
				node.__n4e68fb396a8c04bc207d6ea7(minWidth);
				node.__n96249e9edf11b1842362ecf2(LayoutUnit.exbd(maxHeight, minWidth * height / width));
			}
		}
		else if (state.Equals(global::System.Tuple.Create(2, 1)))
		{
			// Mixed cases, one too small and the other too large, take both limits directly and do
			// not keep the ratio.
			node.__n4e68fb396a8c04bc207d6ea7(minWidth);
			node.__n96249e9edf11b1842362ecf2(maxHeight);
		}
		else if (state.Equals(global::System.Tuple.Create(1, 2)))
		{
			node.__n4e68fb396a8c04bc207d6ea7(maxWidth);
			node.__n96249e9edf11b1842362ecf2(minHeight);
		}
	}
	/// <summary>
	/// Lays out a node as an inline group at the given horizontal offset. Four edge values
	/// reporting exbf are zeroed before the node is placed. Floats added to the shared lists during
	/// LayoutEngine.dbpk are then tied to the laid-out node through __n6dbffb958fcb2d93f16963b4,
	/// but only when its __nb689a63a5ffdf587e904e2d6 is true.
	/// </summary>
	public static global::System.Tuple<LayoutNode, LineBox> LayoutAsInline(LayoutContext context, LayoutNode node, LayoutUnit offset, float availableWidth, LineBox line, LayoutNode parent, StyleContext style, global::System.Collections.Generic.List<ChildSource> floats, global::System.Collections.Generic.List<ChildSource> leftFloats, global::System.Collections.Generic.List<ChildSource> rightFloats)
	{
		ElementPlacer.cnsq(node, parent, (LayoutPass)0);
		if (node.__n82ad1d6bee5cc8e6a08a8bb2().exbf())
		{
			node.__n117f686d379a9b01def851ff((LayoutUnit)0);
		}
		if (node.__n73ef489e4ae656299b008608().exbf())
		{
			node.__n8e4a0c6fd18c556c038c866f((LayoutUnit)0);
		}
		if (node.__nfaec74b4d8ffb9b2ea91b0be().exbf())
		{
			node.__n1bc9430f749b05a71059b105((LayoutUnit)0);
		}
		if (node.__n58f98c9cf2dd8108cf90b30b().exbf())
		{
			node.__na60e91d17f7d6528d5f552f3((LayoutUnit)0);
		}
		PrepareInlineBox(node, context, parent);
		node.__n530d3145c07b9846fee7df44(offset);
		// The node's current vertical value is taken off the available width before that value is
		// reset to 0.
		availableWidth -= (float)node.__n9200582809b0e9d58d9e90fd();
		node.__n2eceef91b3da2f4e002ee9b7((LayoutUnit)0);
		// The list lengths are captured before layout, so only entries appended by this call are
		// passed to the node later.
		int floatCount = floats.Count;
		int leftFloatCount = leftFloats.Count;
		LineResult lineResult = LayoutEngine.dbpk(context, (GroupNode)node, (LayoutUnit)availableWidth, line, style, true, floats, leftFloats, rightFloats, null);
		LayoutNode laidOut = lineResult.fdju();
		LineTracker.fpqa(laidOut);
		LineBox resultLine = lineResult.fdjw();
		// The returned line box, when present, is marked through ehuu(true).
		if (resultLine != null)
		{
			resultLine.ehuu(true);
		}
		laidOut.__ndf99fe2e641acc3212e24a92(ResolveMeasuredSize(laidOut));
		// Starting the loops at the saved counts skips floats that existed before this layout.
		if (laidOut.__nb689a63a5ffdf587e904e2d6())
		{
			for (int index = floatCount; index < floats.Count; index++)
			{
				floats[index].__n6dbffb958fcb2d93f16963b4(laidOut);
			}
			for (int index = leftFloatCount; index < leftFloats.Count; index++)
			{
				leftFloats[index].__n6dbffb958fcb2d93f16963b4(laidOut);
			}
		}
		return global::System.Tuple.Create<LayoutNode, LineBox>(laidOut, resultLine);
	}
	/// <summary>
	/// When __na20a547de30e6eeb225ef8a0 reports exbf, replaces it with the width
	/// SpacingCalculator.fyuz gives for the parent's width, minus borders, paddings and margins.
	/// Example: 500 − (2+2+10+10) − (5+5) = 466. The node is returned either way.
	/// </summary>
	public static LayoutNode ExpandToFillWidth(LayoutNode node, LayoutContext context, LayoutNode parent, bool force)
	{
		if (node.__na20a547de30e6eeb225ef8a0().exbf())
		{
			LayoutUnit marginLeft = node.__n82ad1d6bee5cc8e6a08a8bb2();
			LayoutUnit marginRight = node.__n73ef489e4ae656299b008608();
			LayoutUnit borderLeft = node.__n377dc307089338821cb88919();
			LayoutUnit borderRight = node.__ne60c174ca0830cc9ea9a4187();
			LayoutUnit paddingLeft = node.__need7ee097fcb15974562cc37();
			LayoutUnit paddingRight = node.__na42a44370ef25b7e926c0360();
			LayoutUnit edges = borderLeft + borderRight + paddingLeft + paddingRight;
			node.__n4e68fb396a8c04bc207d6ea7((LayoutUnit)SpacingCalculator.fyuz(context, node, (float)parent.__na20a547de30e6eeb225ef8a0(), true) - (edges + marginLeft + marginRight));
		}
		return node;
	}
	/// <summary>
	/// Returns the node's measured extent. When the style values cpoh and cpoi are both true, the
	/// measurement comes from mvw.dduk over kind 11, used only when it is non-zero. Otherwise it is
	/// __n9200582809b0e9d58d9e90fd plus __nd68e26bbeaa301626b767c83.
	/// </summary>
	public static float? ResolveMeasuredSize(LayoutNode node)
	{
		if (node.__ndf841c751ee614520df007cc().cpoh()
			&& node.__ndf841c751ee614520df007cc().cpoi())
		{
			float? measured = mvw.dduk(node, new NodeKind[] { (NodeKind)11 }, true);
			if (measured.HasValue
				&& measured.Value != 0f)
			{
				return measured;
			}
		}
		return new float?((float)(node.__n9200582809b0e9d58d9e90fd() + node.__nd68e26bbeaa301626b767c83()));
	}
	/// <summary>
	/// Returns (line box height, baseline, glyph height) for a style set, cached in context.bddh
	/// under a key built from eight style values. A null context disables caching. A cpnc equal to
	/// LayoutUnit.exas returns three zeros.
	/// </summary>
	public static global::System.Tuple<float, float, float> GetBaselineMetrics(StyleSet styleSet, LayoutContext context)
	{
		if (styleSet.cpnc() == LayoutUnit.exas)
		{
			return global::System.Tuple.Create(0f, 0f, 0f);
		}
		LayoutContext.LayoutCacheKey key = LayoutContext.LayoutCacheKey.bdev(styleSet.cpnc(), styleSet.cpvf(), styleSet.cptv(), styleSet.cpvd(), styleSet.cpvh(), styleSet.cpvn(), styleSet.cpvl(), styleSet.cpsm());
		global::System.Tuple<float, float, float> metrics;
		if (context != null
			&& context.bddh.TryGetValue(key, out metrics))
		{
			return metrics;
		}
		// A fixed sample string is shaped at unbounded width, and only the first item from amli()
		// is measured.
		TextShaper.ShapeRun run = new TextShaper.ShapeRun(context, styleSet, true, false);
		run.amky(ResourceStrings.yrj(478745520));
		run.amla(LayoutUnit.exau);
		global::System.Collections.Generic.IEnumerator<axn> enumerator = run.amli().GetEnumerator();
		enumerator.MoveNext();
		TextLayoutResult result = TextShaper.amkk(enumerator.Current, run, (int?)null);
		float height = result.efxm();
		float baseline = result.efxo();
		// When cpsm().exbk(2) holds, the line height is the glyph height itself and the baseline
		// is not shifted.
		if (styleSet.cpsm().exbk(2))
		{
			metrics = global::System.Tuple.Create(height, baseline, height);
			if (context != null)
			{
				context.bddh[key] = metrics;
			}
			return metrics;
		}
		LayoutUnit lineHeight = styleSet.cpsm();
		metrics = global::System.Tuple.Create((float)lineHeight, baseline + ((float)lineHeight - height) / 2f, height);
		if (context != null)
		{
			context.bddh[key] = metrics;
		}
		return metrics;
	}
	/// <summary>
	/// Holds a target node and context for lambdas that set or clear a node's line metrics.
	/// </summary>
	private sealed class CenteringClosure
	{
		public LayoutNode Target;

		public LayoutContext Context;

		internal void CenterNode(global::System.Tuple<float, float> size)
		{
			global::System.Tuple<float, float, float> metrics = BoxLayoutHelper.GetBaselineMetrics(Target.__ndf841c751ee614520df007cc(), Context);
			float lineHeight = metrics.Item1;
			Target.__ndf99fe2e641acc3212e24a92(
				new float?(
					((size == null) ? metrics.Item2 : size.Item1)
				)
			);
			Target.__n96249e9edf11b1842362ecf2(
				(LayoutUnit)((size == null) ?
					metrics.Item3 :
					size.Item2
				)
			);
			// Uses the height just written, so the height must be set before the padding is
			// computed.
			LayoutUnit padding = ((LayoutUnit)lineHeight - Target.__n82378ac50b0b5df39042e822()) / (LayoutUnit)2f;
			Target.__n1bc9430f749b05a71059b105(
				(LayoutUnit)(float)(padding - Target.__n9dcc3ebc283cd76580d84ae0() - Target.__n77dd010cf8c3a9d1f4d8cc4b())
			);
			Target.__na60e91d17f7d6528d5f552f3(
				(LayoutUnit)(float)(padding - Target.__ne55f479437100b167fbc3710() - Target.__n471e8300291c593824f491e9())
			);
		}

		/// <summary>
		/// Zeros the target's baseline, height and both paddings, then calls epdl with flag
		/// kfj.cpfj on the node's flags.
		/// </summary>
		internal void ResetNodeState()
		{
			Target.__ndf99fe2e641acc3212e24a92(
				new float?(
					0f
				)
			);
			Target.__n96249e9edf11b1842362ecf2((LayoutUnit)0);
			Target.__n1bc9430f749b05a71059b105((LayoutUnit)0);
			Target.__na60e91d17f7d6528d5f552f3((LayoutUnit)0);
			Target.__n33dcaf38a3be272c23be5bad().epdl(NodeFlags.kfj.cpfj);
		}
	}

	/// <summary>
	/// Holds state shared by list-layout lambdas: child lists, float lists, pending and visited
	/// entries, line boxes, positions and saved state.
	/// </summary>
	private sealed class ListResetClosure
	{
		public GroupNode Root;

		public LayoutUnit Position;

		public global::System.Collections.Generic.List<LayoutNode> Children;

		public global::System.Collections.Generic.List<ChildEntry> Entries;

		public global::System.Collections.Generic.List<ChildSource> LeftFloats;

		public global::System.Collections.Generic.List<ChildSource> RightFloats;

		public LayoutContext Context;

		public LayoutNode Node;

		public global::System.Collections.Generic.List<ChildEntry> PendingEntries;

		public LayoutUnit Extent;

		public global::System.Collections.Generic.List<global::System.Tuple<LayoutNode, LineBox>> Results;

		public LayoutUnit Offset;

		public StyleContext Style;

		public bool Reflowed;

		public global::System.Collections.Generic.List<ChildSource> Markers;

		public global::System.Collections.Generic.List<LineBox> Lines;

		public global::System.Tuple<float, float> Range;

		public global::System.Collections.Generic.List<ChildEntry> VisitedEntries;

		public int StartIndex;

		public int EndIndex;

		public LayoutUnit Gap;

		public bool HasContent;

		public LayoutUnit Left;

		public LayoutUnit Right;

		public bool Flag;

		public object SavedState;

		public object PreviousState;

		public LineBox CurrentLine;

		/// <summary>
		/// Requeues every entry and drops the collected lines. AddRange appends without removing
		/// duplicates, so calling this twice queues the entries twice.
		/// </summary>
		internal void ResetListsAndLines()
		{
			PendingEntries.AddRange(Entries);
			Lines.Clear();
		}
	}

	/// <summary>
	/// Wraps a node predicate so it can be applied to whole child lists or to child entries.
	/// </summary>
	private sealed class ChildFilterClosure
	{
		public global::System.Func<LayoutNode, bool> Predicate;

		/// <summary>
		/// Built on first use and then reused, so repeated calls share a single delegate.
		/// </summary>
		public global::System.Func<LayoutNode, bool> CachedPredicate;

		/// <summary>
		/// Returns false for node kinds 22, 6, 8 and 10. Otherwise it returns true only when
		/// Predicate holds for every child; Enumerable.All returns true for a node with no
		/// children.
		/// </summary>
		internal bool AllChildrenMatch(LayoutNode node)
		{
			if (node.__n8a724b91cecf08f3c3df5fd0() != (NodeKind)22
				&& node.__n8a724b91cecf08f3c3df5fd0() != (NodeKind)6
				&& node.__n8a724b91cecf08f3c3df5fd0() != (NodeKind)8
				&& node.__n8a724b91cecf08f3c3df5fd0() != (NodeKind)10)
			{
				return global::System.Linq.Enumerable.All<LayoutNode>(node.__n72b81138f1eca767308afa8e(), CachedPredicate ?? (CachedPredicate = child => Predicate(child)));
			}
			return false;
		}

		/// <summary>
		/// Applies Predicate to the node that fffe() returns for the entry.
		/// </summary>
		internal bool MatchEntryNode(ChildEntry entry)
		{
			return Predicate(entry.fffe());
		}
	}

	/// <summary>
	/// Holds a single shared instance whose methods serve as predicates and selectors over nodes,
	/// entries, line boxes and segments. The static fields store delegates built from those
	/// methods.
	/// </summary>
	[global::System.Serializable]
	private sealed class PredicateCache
	{
		public static global::System.Func<LayoutNode, bool> NotFlowedPredicate;

		public static global::System.Func<ChildEntry, bool> EntryNotFlowedPredicate;

		public static global::System.Func<ChildEntry, LayoutNode> EntryNodeSelector;

		public static global::System.Func<LineBox, bool> LineOpenPredicate;

		public static global::System.Func<ChildEntry, LayoutNode> EntryNodeAltSelector;

		public static global::System.Func<LayoutNode, bool> BreakOrSpacePredicate;

		public static global::System.Func<LayoutNode, float> WidthSelector;

		public static global::System.Func<LayoutNode, float> HeightSelector;

		public static global::System.Func<LayoutNode, global::System.Collections.Generic.IEnumerable<LayoutNode>> ChildrenSelector;

		public static global::System.Func<LayoutNode, bool> BlockBreakPredicate;

		public static global::System.Func<global::System.Tuple<LayoutNode, float?, float?>, bool> HasFloatSegmentPredicate;

		public static global::System.Func<global::System.Tuple<LayoutNode, float?, float?>, float> SegmentLengthSelector;

		public static global::System.Func<LayoutNode, global::System.Collections.Generic.IEnumerable<LayoutNode>> ChildNodesSelector;

		public static global::System.Func<LayoutNode, bool> NotEmptyPredicate;

		public static global::System.Func<LineBox, bool> LineSetPredicate;

		public static global::System.Func<LayoutNode, int> LineCountSelector;

		/// <summary>
		/// The one instance whose methods back the delegates stored in the static fields.
		/// </summary>
		public static readonly PredicateCache Instance = new PredicateCache();

		internal bool IsNotFlowed(LayoutNode node)
		{
			return !node.__nfae7fa70b1052dba04fb8896();
		}

		internal bool IsEntryNotFlowed(ChildEntry entry)
		{
			return !entry.fffe().__nfae7fa70b1052dba04fb8896();
		}

		internal LayoutNode GetEntryNode(ChildEntry entry)
		{
			return entry.fffe();
		}

		/// <summary>
		/// True when ehut() on the line box returns false.
		/// </summary>
		internal bool IsLineEmpty(LineBox line)
		{
			return !line.ehut();
		}

		internal LayoutNode GetEntryNodeSecond(ChildEntry entry)
		{
			return entry.fffe();
		}

		internal bool IsKindTwentyTwo(LayoutNode node)
		{
			return node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)22;
		}

		/// <summary>
		/// Reads __n939a9f2e82165cb8ea2b6d31 with .Value, so it throws InvalidOperationException
		/// for a node where that value is null.
		/// </summary>
		internal float GetNodeValue(LayoutNode node)
		{
			return node.__n939a9f2e82165cb8ea2b6d31().Value;
		}

		/// <summary>
		/// Returns __n82378ac50b0b5df39042e822, the same value used as the divided dimension in
		/// ApplyAspectRatioFit.
		/// </summary>
		internal float GetNodeWidth(LayoutNode node)
		{
			return (float)node.__n82378ac50b0b5df39042e822();
		}

		internal global::System.Collections.Generic.IEnumerable<LayoutNode> GetNodeChildren(LayoutNode node)
		{
			return node.__n72b81138f1eca767308afa8e();
		}

		/// <summary>
		/// Matches node kinds 6, 8, 9, 10 and 22. This set differs from the one AllChildrenMatch
		/// excludes, because kind 9 is included here.
		/// </summary>
		internal bool IsBreakOrSpace(LayoutNode node)
		{
			return node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)6
				|| node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)8
				|| node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)9
				|| node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)10
				|| node.__n8a724b91cecf08f3c3df5fd0() == (NodeKind)22;
		}

		internal bool IsSegmentNotFlowed(global::System.Tuple<LayoutNode, float?, float?> segment)
		{
			return !segment.Item1.__nfae7fa70b1052dba04fb8896();
		}

		/// <summary>
		/// Both bounds must be present, because .Value throws on null. Example: (node, 30, 12)
		/// gives 18.
		/// </summary>
		internal float GetSegmentLength(global::System.Tuple<LayoutNode, float?, float?> segment)
		{
			return segment.Item2.Value - segment.Item3.Value;
		}

		internal global::System.Collections.Generic.IEnumerable<LayoutNode> GetNodeChildrenAlt(LayoutNode node)
		{
			return node.__n72b81138f1eca767308afa8e();
		}

		/// <summary>
		/// Only text nodes can match: those with cppn kind 3, or with cpof visibility state 1.
		/// </summary>
		internal bool IsFloatingNode(LayoutNode node)
		{
			if (!(node is TextNode))
			{
				return false;
			}
			if (node.__ndf841c751ee614520df007cc().cppn() == (PositionKind)3)
			{
				return true;
			}
			return node.__ndf841c751ee614520df007cc().cpof() == (VisibilityState)1;
		}

		internal bool IsLineSet(LineBox line)
		{
			return line != null;
		}

		/// <summary>
		/// Delegates to CountExpansionPoints.
		/// </summary>
		internal int CountLines(LayoutNode node)
		{
			return BoxLayoutHelper.CountExpansionPoints(node);
		}
	}

	private sealed partial class LayoutEnumerator : global::System.IDisposable, global::System.Collections.IEnumerator, global::System.Collections.IEnumerable, global::System.Collections.Generic.IEnumerable<global::System.Tuple<LayoutNode, LineBox>>, global::System.Collections.Generic.IEnumerator<global::System.Tuple<LayoutNode, LineBox>>
	{
		/// <summary>
		/// -2 marks an instance created by EnumerateLayoutResults and not yet handed out by
		/// GetEnumerator. GetEnumerator sets it to 0 when it hands out this instance.
		/// </summary>
		private int state;

		private global::System.Tuple<LayoutNode, LineBox> current;

		/// <summary>
		/// GetEnumerator hands out this same instance only on the thread that created it.
		/// </summary>
		private int initialThreadId;

		/// <summary>
		/// Each private field pairs with a public field: the public fields hold the arguments, and
		/// the private copies are the ones a single enumeration works on.
		/// </summary>
		private ContainerNode container;

		public ContainerNode Container;

		private LayoutNode parent;

		public LayoutNode Parent;

		private LineBox line;

		public LineBox Line;

		private LayoutContext context;

		public LayoutContext Context;

		private LayoutUnit availableWidth;

		public LayoutUnit AvailableWidth;

		private LayoutUnit maxWidth;

		public LayoutUnit MaxWidth;

		private StyleContext style;

		public StyleContext Style;

		private global::System.Collections.Generic.List<ChildSource> floats;

		public global::System.Collections.Generic.List<ChildSource> Floats;

		private global::System.Collections.Generic.List<ChildSource> leftFloats;

		public global::System.Collections.Generic.List<ChildSource> LeftFloats;

		private global::System.Collections.Generic.List<ChildSource> rightFloats;

		public global::System.Collections.Generic.List<ChildSource> RightFloats;

		private LayoutOptions options;

		public LayoutOptions Options;

		private bool isPaginated;

		public bool IsPaginated;

		private global::System.Collections.Generic.List<char> characters;

		public global::System.Collections.Generic.List<char> Characters;

		private LineBox currentLine;

		/// <summary>
		/// Records the starting state and the creating thread, which GetEnumerator compares later.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		public LayoutEnumerator(int initialState)
		{
			state = initialState;
			initialThreadId = global::System.Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Has nothing to release, so disposing has no effect.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		void global::System.IDisposable.Dispose()
		{
		}

		/// <summary>
		/// Restarting is not supported. Call GetEnumerator again for a fresh pass.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		void global::System.Collections.IEnumerator.Reset()
		{
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Returns this instance on its first request from the creating thread, and a new instance
		/// in state 0 otherwise. Either way the stored arguments are copied in, so repeated
		/// enumerations do not share progress.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		global::System.Collections.Generic.IEnumerator<global::System.Tuple<LayoutNode, LineBox>> global::System.Collections.Generic.IEnumerable<global::System.Tuple<LayoutNode, LineBox>>.GetEnumerator()
		{
			LayoutEnumerator enumerator;
			if (state == -2 && initialThreadId == global::System.Environment.CurrentManagedThreadId)
			{
				state = 0;
				enumerator = this;
			}
			else
			{
				enumerator = new LayoutEnumerator(0);
			}
			enumerator.context = Context;
			enumerator.container = Container;
			enumerator.availableWidth = AvailableWidth;
			enumerator.maxWidth = MaxWidth;
			enumerator.line = Line;
			enumerator.parent = Parent;
			enumerator.style = Style;
			enumerator.floats = Floats;
			enumerator.leftFloats = LeftFloats;
			enumerator.rightFloats = RightFloats;
			enumerator.options = Options;
			enumerator.characters = Characters;
			enumerator.isPaginated = IsPaginated;
			return enumerator;
		}

		/// <summary>
		/// The non-generic form forwards to the generic GetEnumerator, so both follow the same
		/// reuse rule.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return ((global::System.Collections.Generic.IEnumerable<global::System.Tuple<LayoutNode, LineBox>>)this).GetEnumerator();
		}

		/// <summary>
		/// Returns the last pair produced, and null before the first one.
		/// </summary>
		global::System.Tuple<LayoutNode, LineBox> global::System.Collections.Generic.IEnumerator<global::System.Tuple<LayoutNode, LineBox>>.Current
		{
			[global::System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}

		object global::System.Collections.IEnumerator.Current
		{
			[global::System.Diagnostics.DebuggerHidden]
			get
			{
				return current;
			}
		}
	}
}
