/*
 * Evaluates selector conditions against one element. Each public static method reads an
 * ElementCursor and returns whether its condition holds: Brush is the SelectorNode under test,
 * Element is the candidate element, and Layout is a ComponentKey that the of-type tests compare
 * with each sibling's Accessors.GetContextValue. MatchesNodeKind dispatches pseudo-class kinds to
 * the element tests further down. MatchesInheritedRule, MatchesNameValue, MatchesNameSet and
 * MatchesAnyCandidate cover name and attribute conditions, and MatchesAnyCandidate hands the
 * operator check to MatchesCandidate. The private counting helpers feed the positional tests, and
 * the two tag-list helpers gate the tag-specific tests.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class ConditionMatchers
{
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsUnknownKind(ElementCursor state)
	{
		return state.Category == TextBoundary.Unknown;
	}

	/// <summary>
	/// Compares the cursor's Category with whatever state.Theme.dqih().ekna() returns at call time.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasDefaultKind(ElementCursor state)
	{
		return state.Category == state.Theme.dqih().ekna();
	}

	/// <summary>
	/// Has two branches, chosen by the selector node's Kind. A Namespaced node can match only when
	/// HasMode is set and its non-empty Name has the same text as state.ccsa. It then matches if it
	/// has no Previous chain, or if any StateFlag node along that chain shares a bit with
	/// state.ccry. Any other node never matches when HasMode is set; otherwise it compares
	/// component keys of the cursor's Layout and the node's Reference.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesInheritedRule(ElementCursor state)
	{
		SelectorNode funcTokenCore = state.Brush;
		if (funcTokenCore.Kind == NodeKind7.Namespaced)
		{
			if (!state.HasMode) return false;
			NullableText tokenArgument = funcTokenCore.Name;
			if (NullableText.IsNullOrEmpty(tokenArgument)) return false;
			// ccsa is checked for null and for being Empty before its text is compared, so a
			// missing or empty ccsa makes the namespaced branch fail.
			if (state.ccsa != null && !state.ccsa.Equals(NullableText.Empty) && tokenArgument.GetText() == state.ccsa.GetText())
			{
				SelectorNode innerCore = funcTokenCore.Previous;
				if (innerCore == null) return true;
				// Walks the Previous links and skips nodes that are not StateFlag; reaching null
				// without a bit overlap falls through to false. Example: ccry 0b0110 and a flag
				// whose GetNthKind is 0b0100 give 0b0100, which is non-zero, so it matches.
				while (true)
				{
					if (innerCore.Kind == NodeKind7.StateFlag)
					{
						if ((state.ccry & innerCore.GetNthKind()) != 0)
						{
							return true;
						}
					}
					innerCore = innerCore.Previous;
					if (innerCore == null) break;
				}
			}
			return false;
		}

		if (state.HasMode) return false;
		ComponentKey callerId = state.Layout;
		ComponentKey calleeId = Accessors.GetKind(funcTokenCore.Reference);
		// The Component1 check is skipped when the referenced key's Component1 is Config2.aisl.
		// Otherwise the Layout's Component1 must be the same instance as the reference's
		// Component5 when IsVisible is set, or as its Component1 when it is not.
		if (!Config2.aisl.IsSameInstance(calleeId.Component1) && !callerId.Component1.IsSameInstance(state.IsVisible ? calleeId.Component5 : calleeId.Component1)) return false;
		NullableText funcKey = calleeId.Component3;
		// A referenced Component3 that is ValueCatalog.DefaultPalette matches any Layout
		// Component3; otherwise both must be the same instance.
		if (ValueCatalog.DefaultPalette.IsSameInstance(funcKey)) return true;
		return callerId.Component3.IsSameInstance(funcKey);
	}

	/// <summary>
	/// Fails when ccse is null or its source is not active. Otherwise it asks that source's cixa
	/// about the node's Name: the plain overload when IsDetached is set, the OrdinalIgnoreCase
	/// overload when it is not.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNameValue(ElementCursor state)
	{
		ItemSet5? ifValue = state.ccse;
		if (ifValue == null || !ifValue.IsSourceActive()) return false;
		SelectorNode funcTokenCore = state.Brush;
		return state.IsDetached ? ifValue.GetSource().cixa(funcTokenCore.Name) : ifValue.GetSource().cixa(funcTokenCore.Name, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Works like MatchesNameValue but against ccse.GetKind(). Detached cursors need the same
	/// instance, other cursors need equal text ignoring case, and a null ccse or one without a kind
	/// never matches.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNameSet(ElementCursor state)
	{
		if (state.ccse == null) return false;
		if (!state.ccse.HasKind()) return false;
		SelectorNode funcTokenCore = state.Brush;
		return state.IsDetached ? state.ccse.GetKind().IsSameInstance(funcTokenCore.Name) : state.ccse.GetKind().EqualsTextWith(funcTokenCore.Name.GetText(), StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Searches the items of ccse for one whose key fits the node's Reference and whose value
	/// passes MatchesCandidate. The first hit returns true; a null or empty set returns false.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesAnyCandidate(ElementCursor state)
	{
		while (true)
		{
			int ifCount;
			int ifIndex;
			ComponentKey calleeId;
			SelectorNode funcTokenCore = state.Brush;
			ItemSet5? ifValue = state.ccse;
			if (ifValue == null || !ifValue.HasItems()) return false;
			ComponentKey callerId = Accessors.GetKind(funcTokenCore.Reference);
			// The name to compare is chosen as in MatchesInheritedRule: Component5 when IsVisible
			// is set, else Component1.
			NullableText callerName = state.IsVisible ? callerId.Component5 : callerId.Component1;
			{
				ifCount = ifValue.Count();
				ifIndex = 0;
				while (ifIndex < ifCount)
				{
					LookupKey2 ins = ifValue.GetItem(ifIndex);
					calleeId = Accessors.GetValue(ins);
					// An item qualifies when its Component5 is the chosen name and its Component3
					// fits. It fits when the node's Component3 is the DefaultPalette wildcard,
					// when both are the same instance, or when both are null or empty. The
					// operator test runs only after this, so items with another name never reach
					// MatchesCandidate.
					if (calleeId.Component5.IsSameInstance(callerName) && (ValueCatalog.DefaultPalette.IsSameInstance(callerId.Component3) || callerId.Component3.IsSameInstance(calleeId.Component3) || (NullableText.IsNullOrEmpty(callerId.Component3) && NullableText.IsNullOrEmpty(calleeId.Component3))) && MatchesCandidate(ins, funcTokenCore, state))
					{
						return true;
					}
					ifIndex++;
				}

			}
			return false;
		}
	}

	/// <summary>
	/// Applies the node's operator, given by Kind, to the item's qualifier value, with the node's
	/// Name as the operand. Kinds without a case in the switch return false.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static bool MatchesCandidate(LookupKey2 ins, SelectorNode funcTokenCore, ElementCursor state)
	{
		while (true)
		{
			NullableText insValue = ins.GetQualifier();
			NullableText funcKey = funcTokenCore.Name;
			bool caseSensitive = state.IsDetached;
			// Case sensitivity starts from IsDetached but is turned off when the reference's
			// Component5 is Config2.CatalogKeys.aist, whatever the cursor says.
			if (Config2.CatalogKeys.aist.IsSameInstance(Accessors.GetKind(funcTokenCore.Reference).Component5)) caseSensitive = false;
			switch (funcTokenCore.Kind)
			{
				case NodeKind7.Exists:
					return true;
				case NodeKind7.Exact:
					return caseSensitive ? funcKey.Equals(insValue) : funcKey.IsSameValue(insValue);
				case NodeKind7.Includes:
				{
					// The operand is rejected when it is empty or contains any character from
					// CharClass.hakb, before the value is inspected.
					if (NullableText.IsNullOrEmpty(funcKey) || funcKey.IndexOfAny(CharClass.hakb) != -1) return false;
					if (NullableText.IsNullOrEmpty(insValue)) return false;
					int startPosition = 0;
					// Each hit must sit at the start of the value or after a character that
					// CharClass.hakw accepts. It must also end at the value's end or before such a
					// character, and a rejected hit resumes the search one position later.
					// Example: operand b in value "xb b", with x rejected by hakw. The hit at 1
					// fails, the search restarts at 2, and the hit at 3 ends at 4, the length, so
					// it matches.
					while (true)
					{
						int indexPosition = caseSensitive ? insValue.IndexOf(funcKey.GetText(), startPosition) : insValue.IndexOfIgnoreCase(funcKey.GetText(), startPosition);
						if (indexPosition == -1) return false;
						if (indexPosition == 0 || CharClass.hakw(insValue[indexPosition - 1]))
						{
							int endPosition = indexPosition + funcKey.GetLength();
							if (endPosition == insValue.GetLength() || CharClass.hakw(insValue[endPosition]))
							{
								return true;
							}
						}
						startPosition = indexPosition + 1;
					}
				}
				case NodeKind7.DashMatch:
				{
					// A value shorter than the operand cannot match; this check also keeps the
					// indexer on the hyphen test within range.
					if (insValue.GetLength() < funcKey.GetLength()) return false;
					if (caseSensitive)
					{
						if (!insValue.StartsWith(funcKey.GetText())) return false;
					}
					else
					{
						if (!insValue.StartsWithIgnoreCase(funcKey.GetText())) return false;
					}

					// After the prefix, the value must either end or continue with a hyphen.
					// Example: operand en matches en and en-GB, but for eng index 2 holds g, so it
					// fails.
					if (insValue.GetLength() != funcKey.GetLength() && insValue[funcKey.GetLength()] != '-') return false;
					return true;
				}
				// Prefix, Suffix and Substring use the plain StartsWith, EndsWith and Contains of
				// NullableText and do not consult caseSensitive; an empty operand never matches.
				case NodeKind7.Prefix:
				{
					if (NullableText.IsNullOrEmpty(funcKey)) return false;
					string prefix = funcKey.GetText();
					if (!insValue.StartsWith(prefix)) return false;
					return true;
				}
				case NodeKind7.Suffix:
				{
					if (NullableText.IsNullOrEmpty(funcKey)) return false;
					string suffix = funcKey.GetText();
					if (!insValue.EndsWith(suffix)) return false;
					return true;
				}
				case NodeKind7.Substring:
				{
					if (NullableText.IsNullOrEmpty(funcKey)) return false;
					if (NullableText.IsNullOrEmpty(insValue)) return false;
					return insValue.Contains(funcKey.GetText());
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Dispatches on the selector node's pseudo-class kind to the matching test. Unsupported throws
	/// InvalidOperationException and Never is always false. Flagged and TypeChanged read mutation
	/// flags on the element through Accessors.HasFlag, and any kind without a case returns false.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNodeKind(ElementCursor state)
	{
		while (true)
		{
			switch (state.Brush.GetPseudoClass())
			{
				case NodeTestKind.Unsupported:
					throw new InvalidOperationException(StringDecoder2.GetString(1580383252));
				case NodeTestKind.DocumentScope:
					return MatchesDocumentScope(state);
				case NodeTestKind.Language:
					return MatchesLanguage(state);
				case NodeTestKind.NamespaceAttribute:
					return MatchesNamespaceAttribute(state);
				case NodeTestKind.ExcludedTag:
					return MatchesExcludedTag(state);
				case NodeTestKind.NamedTag:
					return MatchesNamedTag(state);
				case NodeTestKind.HasAttribute:
					return MatchesHasAttribute(state);
				case NodeTestKind.LacksAttribute:
					return MatchesLacksAttribute(state);
				case NodeTestKind.AttributeOne:
					return HasAttributeOne(state);
				case NodeTestKind.TypeAttribute:
					return MatchesTypeAttribute(state);
				case NodeTestKind.EmptyElement:
					return IsEmptyElement(state);
				case NodeTestKind.ValidPattern:
					return MatchesPatternAttribute(state);
				case NodeTestKind.InvalidPattern:
					return MatchesNotPattern(state);
				case NodeTestKind.InRange:
					return MatchesRangeAttribute(state);
				case NodeTestKind.OutOfRange:
					return MatchesOutOfRange(state);
				case NodeTestKind.HasStyle:
					return HasStyleAttribute(state);
				case NodeTestKind.LacksStyle:
					return LacksStyleAttribute(state);
				case NodeTestKind.Root:
					return IsDocumentRoot(state);
				case NodeTestKind.Empty:
					return IsEmptyContent(state);
				case NodeTestKind.FirstChild:
					return IsFirstChildElement(state);
				case NodeTestKind.LastChild:
					return IsLastChildElement(state);
				case NodeTestKind.OnlyChild:
					return IsOnlyChildElement(state);
				case NodeTestKind.FirstOfType:
					return HasNoEarlierSiblingMatch(state);
				case NodeTestKind.LastOfType:
					return HasNoLaterSiblingMatch(state);
				case NodeTestKind.OnlyOfType:
					return HasNoSiblingMatch(state);
				case NodeTestKind.NthChild:
					return MatchesPositionOrdinal(state);
				case NodeTestKind.NthLastChild:
					return MatchesReversePosition(state);
				case NodeTestKind.NthOfType:
					return MatchesTypedPosition(state);
				case NodeTestKind.NthLastOfType:
					return MatchesTypedReversePosition(state);
				case NodeTestKind.FirstSibling:
					return IsFirstSibling(state);
				case NodeTestKind.LastSibling:
					return IsLastSibling(state);
				case NodeTestKind.Never:
					return false;
				case NodeTestKind.Flagged:
					return Accessors.HasFlag(state.Element, Node4.NodeMutationEvents.ctka);
				case NodeTestKind.TypeChanged:
					return Accessors.HasFlag(state.Element, Node4.NodeMutationEvents.TypeChanged);
			}

			return false;
		}
	}

	/// <summary>
	/// The walk from the element up through ParentElement runs only when the criterion Name equals
	/// one of two decoded constants; the unbraced if governs the whole while loop. The first node
	/// on that path whose collection holds key aisu with a qualifier equal to either constant
	/// decides: the criterion must then equal that qualifier by IsSameValue. With no such node, or
	/// for any other criterion, the result is whether the criterion equals the first constant.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesDocumentScope(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		NullableText criterionValue = state.Brush.Name;
		if (criterionValue.EqualsOrdinal(StringDecoder2.GetString(1580697989)) ||
			criterionValue.EqualsOrdinal(StringDecoder2.GetString(1580674161)))
			while (currentElement != null)
			{
				ItemSet5? nodeAttributes = Accessors.GetCollection(currentElement);
				if (nodeAttributes != null && nodeAttributes.HasItems())
				{
					LookupKey2? namespaceInstruction = nodeAttributes.FindByKey(Config2.CatalogKeys.aisu);
					if (namespaceInstruction != null && namespaceInstruction.GetQualifier() != null)
					{
						NullableText namespaceValue = namespaceInstruction.GetQualifier();
						if (namespaceValue.EqualsOrdinal(StringDecoder2.GetString(1580697989)) || namespaceValue.EqualsOrdinal(StringDecoder2.GetString(1580674161)))
						{
							return criterionValue.IsSameValue(namespaceValue);
						}
					}
				}

				currentElement = currentElement.ParentElement;
			}

		return criterionValue.EqualsOrdinal(StringDecoder2.GetString(1580697989));
	}

	/// <summary>
	/// Reads the element's own aist attribute first, then the same local name in the namespace that
	/// the owning document maps to a decoded prefix. Only if neither is found does it take the name
	/// from the document's dzot() object cast to IFontCatalog2. An attribute that is present but
	/// empty gives an empty value, which skips the fallback and yields false.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesLanguage(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		string idValue = null;
		if (currentElement.HasAttributes())
		{
			if (currentElement.HasAttribute(Config2.CatalogKeys.aist.GetText()))
			{
				idValue = currentElement.GetAttribute(Config2.CatalogKeys.aist.GetText());
			}
			else
			{
				string xmlMark = currentElement.OwnerDocument.lookupNamespaceURI(StringDecoder2.GetString(1580712225));
				if (currentElement.HasAttributeNS(xmlMark, Config2.CatalogKeys.aist.GetText()))
				{
					idValue = currentElement.GetAttributeNS(xmlMark, Config2.CatalogKeys.aist.GetText());
				}
			}
		}

		if (idValue == null)
		{
			idValue = ((IFontCatalog2)Accessors.GetDocument(currentElement).dzot()).GetFontName()!;
		}

		if (string.IsNullOrEmpty(idValue)) return false;
		// A token matches when it equals the value ignoring case, or is a case-insensitive prefix
		// followed by a hyphen; the length check comes first so the indexer stays in range.
		// Example: value en-US and token en give length 5 >= 2, the prefix holds and index 2 is a
		// hyphen, so true; value english fails on g.
		foreach (TokenSlice token in state.Brush.Values)
		{
			string candidate = token.ToText();
			if (idValue.Length >= candidate.Length &&
			    (idValue.Length == candidate.Length && idValue.Equals(candidate, StringComparison.OrdinalIgnoreCase) ||
			     idValue.StartsWith(candidate, StringComparison.OrdinalIgnoreCase) && idValue[candidate.Length] == '-')) return true;
		}

		return false;
	}

	/// <summary>
	/// An element flagged OwnerChanged matches at once. Otherwise only elements whose Layout
	/// Component1 equals ActionKey036 can match. They need a non-empty attribute of one decoded
	/// name, either unprefixed or in the namespace the owning document maps to another decoded
	/// prefix.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNamespaceAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (Accessors.HasFlag(currentElement, Node4.NodeMutationEvents.OwnerChanged)) return true;
		if (state.Layout.Component1.Equals(Config2.ActionKeys.ActionKey036))
		{
			if (currentElement.HasAttribute(StringDecoder2.GetString(1580670134)) && !string.IsNullOrEmpty(currentElement.GetAttribute(StringDecoder2.GetString(1580670134)))) return true;
			string xmlMark = currentElement.OwnerDocument.lookupNamespaceURI(StringDecoder2.GetString(1580467856));
			return currentElement.HasAttributeNS(xmlMark, StringDecoder2.GetString(1580670134)) && !string.IsNullOrEmpty(currentElement.GetAttributeNS(xmlMark, StringDecoder2.GetString(1580670134)));
		}

		return false;
	}

	/// <summary>
	/// Only tags accepted by IsCoreTag qualify. A missing attribute counts as a match; a present
	/// one matches unless its value equals, ignoring case, the same decoded string used as the
	/// attribute name. MatchesNamedTag is the exact complement among core tags.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesExcludedTag(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsCoreTag(currentElement.TagName)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580461153))) return true;
		string typeAttribute = currentElement.GetAttribute(StringDecoder2.GetString(1580461153));
		return !StringDecoder2.GetString(1580461153).Equals(typeAttribute, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// True only for a core tag whose attribute of that name carries that same string as its value,
	/// ignoring case.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNamedTag(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsCoreTag(currentElement.TagName)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580461153))) return false;
		string typeAttribute = currentElement.GetAttribute(StringDecoder2.GetString(1580461153));
		return StringDecoder2.GetString(1580461153).Equals(typeAttribute, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// This test and MatchesLacksAttribute both return false for tags outside IsExtendedTag, so
	/// neither condition holds for those tags.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesHasAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		return currentElement.HasAttribute(StringDecoder2.GetString(1580383467));
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesLacksAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		return !currentElement.HasAttribute(StringDecoder2.GetString(1580383467));
	}

	/// <summary>
	/// Unlike the neighbouring attribute tests, this one has no tag gate and applies to any
	/// element.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasAttributeOne(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		return currentElement.HasAttribute(StringDecoder2.GetString(1580486868));
	}

	/// <summary>
	/// Needs an extended tag and an attribute whose value equals the first decoded constant
	/// ignoring case, or the second constant by ordinal, case-sensitive comparison.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesTypeAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580381156))) return false;
		string roleValue = currentElement.GetAttribute(StringDecoder2.GetString(1580381156));
		return roleValue.Equals(StringDecoder2.GetString(1580669102), StringComparison.OrdinalIgnoreCase) || roleValue.Equals(StringDecoder2.GetString(1580726572));
	}

	/// <summary>
	/// An element counts as empty when it has no element children and every text child is
	/// element-content whitespace; children of other node types, such as comments, are ignored.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsEmptyElement(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		for (Node4? nodePosition = currentElement.FirstChild; nodePosition != null; nodePosition = nodePosition.NextSibling)
		{
			if (nodePosition.NodeType == 1) return false;
			if (nodePosition.NodeType == 3 && !((TextNode5)nodePosition).IsElementContentWhitespace) return false;
		}

		return true;
	}

	/// <summary>
	/// Applies only to elements whose Layout Component1 equals ajar and that carry a non-empty
	/// attribute used as the pattern. A missing or empty attribute read as the value counts as a
	/// match. The pattern is wrapped as ^(?:pattern)\z so it must cover the whole value, and the
	/// one-second timeout bounds the regex run.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesPatternAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		ComponentKey elementLabel = state.Layout;
		if (!Config2.ActionKeys.ajar.Equals(elementLabel.Component1)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580727349))) return false;
		string pattern = currentElement.GetAttribute(StringDecoder2.GetString(1580727349));
		if (string.IsNullOrEmpty(pattern)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580704460))) return true;
		string valueString = currentElement.GetAttribute(StringDecoder2.GetString(1580704460));
		if (string.IsNullOrEmpty(valueString)) return true;
		// Any exception, such as a pattern that fails to parse or a match that exceeds the
		// timeout, makes the result false.
		try
		{
			Regex validator = new Regex("^(?:" + pattern + ")\\z", RegexOptions.None, TimeSpan.FromSeconds(1));
			return validator.Match(valueString).Success;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Mirrors MatchesPatternAttribute but needs a non-empty value to test, so a missing or empty
	/// value is not a match here. A pattern that throws also yields false, so this test and
	/// MatchesPatternAttribute can both be false for one element.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesNotPattern(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		ComponentKey elementLabel = state.Layout;
		if (!Config2.ActionKeys.ajar.Equals(elementLabel.Component1)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580727349))) return false;
		string pattern = currentElement.GetAttribute(StringDecoder2.GetString(1580727349));
		if (string.IsNullOrEmpty(pattern)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580704460))) return false;
		string valueString = currentElement.GetAttribute(StringDecoder2.GetString(1580704460));
		if (string.IsNullOrEmpty(valueString)) return false;
		try
		{
			Regex validator = new Regex("^(?:" + pattern + ")\\z", RegexOptions.None, TimeSpan.FromSeconds(1));
			return !validator.Match(valueString).Success;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Applies to extended tags whose attribute of one decoded name equals another decoded
	/// constant, ignoring case. A missing or non-integer value counts as in range. Missing or
	/// unparsable bounds become int.MinValue and int.MaxValue, so they exclude nothing. Example:
	/// value 5 with lower bound 1 and no upper bound gives 1 &lt;= 5, and 5 &gt; MaxValue is false,
	/// so it is in range.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesRangeAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580698809))) return false;
		if (!String.Equals(currentElement.GetAttribute(StringDecoder2.GetString(1580698809)), StringDecoder2.GetString(1580383480), StringComparison.OrdinalIgnoreCase)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580704460))) return true;
		if (!int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580704460)), out int actualValue)) return true;
		int lowerBound = currentElement.HasAttribute(StringDecoder2.GetString(1580650873)) && int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580650873)), out int parsedLower) ? parsedLower : int.MinValue;
		int upperBound = currentElement.HasAttribute(StringDecoder2.GetString(1580383375)) && int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580383375)), out int parsedUpper) ? parsedUpper : int.MaxValue;
		return lowerBound <= actualValue && !(actualValue > upperBound);
	}

	/// <summary>
	/// Uses the same gates as MatchesRangeAttribute, but a missing or non-integer value is not out
	/// of range. Example: value 12 with upper bound 10 gives 10 &lt; 12, so true; value 0 with
	/// lower bound 1 is also true.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesOutOfRange(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580698809))) return false;
		if (!String.Equals(currentElement.GetAttribute(StringDecoder2.GetString(1580698809)), StringDecoder2.GetString(1580383480), StringComparison.OrdinalIgnoreCase)) return false;
		if (!currentElement.HasAttribute(StringDecoder2.GetString(1580704460))) return false;
		if (!int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580704460)), out int actualValue)) return false;
		int lowerBound = currentElement.HasAttribute(StringDecoder2.GetString(1580650873)) && int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580650873)), out int parsedLower) ? parsedLower : int.MinValue;
		int upperBound = currentElement.HasAttribute(StringDecoder2.GetString(1580383375)) && int.TryParse(currentElement.GetAttribute(StringDecoder2.GetString(1580383375)), out int parsedUpper) ? parsedUpper : int.MaxValue;
		return actualValue < lowerBound || upperBound < actualValue;
	}

	/// <summary>
	/// As with the attribute pair above, tags outside IsExtendedTag satisfy neither this test nor
	/// LacksStyleAttribute.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasStyleAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		return currentElement.HasAttribute(StringDecoder2.GetString(1580381060));
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool LacksStyleAttribute(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (!IsExtendedTag(currentElement.TagName)) return false;
		return !currentElement.HasAttribute(StringDecoder2.GetString(1580381060));
	}

	/// <summary>
	/// Compares the element with the owning document's DocumentElement using Equals.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsDocumentRoot(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		return currentElement.Equals(currentElement.OwnerDocument.DocumentElement);
	}

	/// <summary>
	/// Applies the same child test as IsEmptyElement: element children or non-whitespace text make
	/// it false.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsEmptyContent(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		for (Node4? nodePosition = currentElement.FirstChild; nodePosition != null; nodePosition = nodePosition.NextSibling)
		{
			if (nodePosition.NodeType == 1) return false;
			if (nodePosition.NodeType == 3 && !((TextNode5)nodePosition).IsElementContentWhitespace) return false;
		}

		return true;
	}

	/// <summary>
	/// First, last and only child look at element siblings only, so surrounding text of any kind is
	/// ignored, unlike in IsFirstSibling and IsLastSibling.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsFirstChildElement(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		return currentElement.PreviousElementSibling == null;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsLastChildElement(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		return currentElement.NextElementSibling == null;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsOnlyChildElement(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		return currentElement.PreviousElementSibling == null && currentElement.NextElementSibling == null;
	}

	/// <summary>
	/// Walks all earlier sibling nodes, looks only at elements, and fails on the first whose
	/// Accessors.GetContextValue equals the cursor's Layout.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasNoEarlierSiblingMatch(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		ComponentKey elementLabel = state.Layout;
		Node4? previousElement = currentElement.PreviousSibling;
		while (previousElement != null)
		{
			if (previousElement.NodeType == 1)
			{
				ComponentKey siblingLabel = Accessors.GetContextValue((Element6)previousElement);
				if (elementLabel.Equals(siblingLabel)) return false;
			}

			previousElement = previousElement.PreviousSibling;
		}

		return true;
	}

	/// <summary>
	/// Runs the same key check forward, stepping through element siblings.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasNoLaterSiblingMatch(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		ComponentKey elementLabel = state.Layout;
		Element6? nextElement = currentElement.NextElementSibling;
		while (nextElement != null)
		{
			if (nextElement.NodeType == 1)
			{
				ComponentKey siblingLabel = Accessors.GetContextValue(nextElement);
				if (elementLabel.Equals(siblingLabel)) return false;
			}

			nextElement = nextElement.NextElementSibling;
		}

		return true;
	}

	/// <summary>
	/// Scans earlier element siblings and then later ones, and any sibling with an equal key fails
	/// the test. True therefore means no sibling shares the element's key.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool HasNoSiblingMatch(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		ComponentKey elementLabel = state.Layout;
		Element6 siblingPosition = currentElement.PreviousElementSibling;
		while (siblingPosition != null)
		{
			if (siblingPosition.NodeType == 1)
			{
				ComponentKey siblingLabel = Accessors.GetContextValue(siblingPosition);
				if (elementLabel.Equals(siblingLabel)) return false;
			}

			siblingPosition = siblingPosition.PreviousElementSibling;
		}

		siblingPosition = currentElement.NextElementSibling;
		while (siblingPosition != null)
		{
			if (siblingPosition.NodeType == 1)
			{
				ComponentKey siblingLabel = Accessors.GetContextValue(siblingPosition);
				if (elementLabel.Equals(siblingLabel)) return false;
			}

			siblingPosition = siblingPosition.NextElementSibling;
		}

		return true;
	}

	/// <summary>
	/// Positions are one-based: an element with two earlier element siblings gets 3, which the
	/// node's Argument.ckaw then tests.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesPositionOrdinal(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		int currentPosition = CountPreviousSiblings(currentElement) + 1;
		return state.Brush.Argument.ckaw(currentPosition);
	}

	/// <summary>
	/// Counts from the end, so the last element sibling gets position 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesReversePosition(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		int currentPosition = CountNextSiblings(currentElement) + 1;
		return state.Brush.Argument.ckaw(currentPosition);
	}

	/// <summary>
	/// Counts only earlier siblings whose key equals Layout, so the first element with that key
	/// gets position 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesTypedPosition(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		int currentPosition = CountPreviousSiblings(currentElement, state.Layout) + 1;
		return state.Brush.Argument.ckaw(currentPosition);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool MatchesTypedReversePosition(ElementCursor state)
	{
		Element6 currentElement = state.Element;
		int currentPosition = CountNextSiblings(currentElement, state.Layout) + 1;
		return state.Brush.Argument.ckaw(currentPosition);
	}

	/// <summary>
	/// Requires an element parent, so an element whose ParentNode is null or not an element fails.
	/// Earlier element siblings or non-whitespace text fail it; whitespace text and other node
	/// types are skipped.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsFirstSibling(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (currentElement.ParentNode == null || currentElement.ParentNode.NodeType != 1) return false;
		for (Node4? nodePosition = currentElement.PreviousSibling; nodePosition != null; nodePosition = nodePosition.PreviousSibling)
		{
			if (nodePosition.NodeType == 1) return false;
			if (nodePosition.NodeType == 3 && !((TextNode5)nodePosition).IsElementContentWhitespace) return false;
		}

		return true;
	}

	/// <summary>
	/// Runs the same test as IsFirstSibling over the following siblings.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool IsLastSibling(ElementCursor state)
	{
		Element6? currentElement = state.Element;
		if (currentElement.ParentNode == null || currentElement.ParentNode.NodeType != 1) return false;
		for (Node4? nodePosition = currentElement.NextSibling; nodePosition != null; nodePosition = nodePosition.NextSibling)
		{
			if (nodePosition.NodeType == 1) return false;
			if (nodePosition.NodeType == 3 && !((TextNode5)nodePosition).IsElementContentWhitespace) return false;
		}

		return true;
	}

	/// <summary>
	/// Returns the number of element siblings before the element, 0 for the first; the element
	/// itself is not counted.
	/// </summary>
	private static int CountPreviousSiblings(Element6 currentElement)
	{
		int currentPosition = 0;
		currentElement = currentElement.PreviousElementSibling!;
		while (currentElement != null)
		{
			currentPosition++;
			currentElement = currentElement.PreviousElementSibling!;
		}

		return currentPosition;
	}

	private static int CountNextSiblings(Element6 currentElement)
	{
		int currentPosition = 0;
		currentElement = currentElement.NextElementSibling!;
		while (currentElement != null)
		{
			currentPosition++;
			currentElement = currentElement.NextElementSibling!;
		}

		return currentPosition;
	}

	/// <summary>
	/// Counts only the earlier element siblings whose Accessors.GetContextValue equals targetData.
	/// Example: siblings keyed A, B, A before the element, with target A, give 2.
	/// </summary>
	private static int CountPreviousSiblings(Element6 currentElement, ComponentKey targetData)
	{
		int currentPosition = 0;
		currentElement = currentElement.PreviousElementSibling!;
		while (currentElement != null)
		{
			ComponentKey elementData = Accessors.GetContextValue(currentElement);
			if (elementData.Equals(targetData))
			{
				currentPosition++;
			}

			currentElement = currentElement.PreviousElementSibling!;
		}

		return currentPosition;
	}

	private static int CountNextSiblings(Element6 currentElement, ComponentKey targetData)
	{
		int currentPosition = 0;
		currentElement = currentElement.NextElementSibling!;
		while (currentElement != null)
		{
			ComponentKey elementData = Accessors.GetContextValue(currentElement);
			if (elementData.Equals(targetData))
			{
				currentPosition++;
			}

			currentElement = currentElement.NextElementSibling!;
		}

		return currentPosition;
	}

	/// <summary>
	/// Lower-cases with the invariant culture before comparing, so tag names match in any case.
	/// Each of its seven names also appears in IsExtendedTag's list, which adds three more.
	/// </summary>
	private static bool IsCoreTag(string elementName)
	{
		elementName = elementName.ToLowerInvariant();
		return elementName == StringDecoder2.GetString(1580592362) ||
		       elementName == StringDecoder2.GetString(1580487073) ||
		       elementName == StringDecoder2.GetString(1580487094) ||
		       elementName == StringDecoder2.GetString(1580487058) ||
		       elementName == StringDecoder2.GetString(1580444093) ||
		       elementName == StringDecoder2.GetString(1580539875) ||
		       elementName == StringDecoder2.GetString(1580487071);
	}

	private static bool IsExtendedTag(string elementName)
	{
		elementName = elementName.ToLowerInvariant();
		return elementName == StringDecoder2.GetString(1580490032) ||
		       elementName == StringDecoder2.GetString(1580592362) ||
		       elementName == StringDecoder2.GetString(1580487073) ||
		       elementName == StringDecoder2.GetString(1580460344) ||
		       elementName == StringDecoder2.GetString(1580487094) ||
		       elementName == StringDecoder2.GetString(1580442641) ||
		       elementName == StringDecoder2.GetString(1580487058) ||
		       elementName == StringDecoder2.GetString(1580444093) ||
		       elementName == StringDecoder2.GetString(1580539875) ||
		       elementName == StringDecoder2.GetString(1580487071);
	}
}
