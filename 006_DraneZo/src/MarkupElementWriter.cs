/*
 * Serializes elements, attributes and text to a TextWriter as namespace-aware markup. BeginElement
 * writes the start of a tag and pushes a new ScopeState. It either reuses an in-scope prefix for
 * the element's namespace or writes a namespace declaration for it. The attribute method then
 * writes each attribute name, resolving prefixes against the same scope mappings. EndElement
 * closes the start tag, self-closing empty elements, and OnWritingElement writes the end tag
 * (unless the element was self-closed) and pops the scope. These calls must come in that order for
 * each element, because BeginElement resets the per-element fields that the later calls read.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class MarkupElementWriter : FilterContext
{
    /// <summary>
    /// Holds the (namespace, name) pairs already written on the current start tag, used to catch
    /// duplicates when the handle is shared.
    /// </summary>
    private List<System.Tuple<NullableText, NullableText>> writtenAttributes = null;
	
	/// <summary>
	/// Set when this element's default namespace has already been handled, so an unprefixed
	/// MarkerKey6 attribute is then skipped.
	/// </summary>
	private bool defaultNamespaceDeclared = false;
	
	/// <summary>
	/// Maps each prefix name declared by the current element's own attributes to its value. It is
	/// filled by CollectNamespaceDeclarations.
	/// </summary>
	private Dictionary<NullableText, NullableText> declaredPrefixes = null;
	
	/// <summary>
	/// Each BeginElement pushes a child of this scope, and OnWritingElement restores the parent.
	/// </summary>
	private ScopeState scope = new ScopeState();
	
	public MarkupElementWriter(TextWriter writer) : base(writer)
	{
	}
	
	public override void OnWritingElement(Element6 element, ScopeHandle handle)
	{
		// EndElement marks the handle active when it self-closes a tag, so no end tag is written
		// in that case. Otherwise the end tag reuses the name built in the scope buffer by
		// BeginElement.
		if (!handle.GetIsActive())
		{
			Write('<');
			Write('/');
			Write(scope.Buffer.ToString());
			Write('>');
		}
		// The scope is popped whether or not an end tag was written, which keeps the scope chain
		// in step with element nesting.
		scope = scope.Parent;
	}
	
	public override void WriteTextNode(TextNode5 node, ScopeHandle handle)
	{
		// Quotes are left as they are in text content; only &, < and > are escaped.
		Write(handle.GetHandle().EncodeTextContent(EscapeMarkup(node.Data, false), handle));
	}
	
	public override void BeginElement(Element6 element, ScopeHandle handle)
	{
		Write('<');
		// Declarations collected below go into the new child scope's mappings rather than the
		// parent's.
		scope = new ScopeState(scope);
		defaultNamespaceDeclared = false;
		declaredPrefixes = new Dictionary<NullableText, NullableText>();
		NullableText defaultNamespace = CollectNamespaceDeclarations(element, scope.Mappings, declaredPrefixes);
		NullableText namespaceUri = element.GetQualifiedName().eahs().Component3;
		// When the element's namespace is already the scope's current one, the bare local name is
		// written with no declaration.
		if (scope.Current.Equals(namespaceUri))
		{
			if (defaultNamespace != null)
			{
				defaultNamespaceDeclared = true;
			}
			// For the MarkerKey5 namespace, a fixed string is placed before the local name.
			if (Config2.MarkerKeys.MarkerKey5.Equals(namespaceUri))
			{
				scope.Buffer.Append(StringDecoder2.GetString(1580265289));
			}
			scope.Buffer.Append(element.LocalName);
			Write(scope.Buffer.ToString());
		}
		else
		{
			NullableText prefix = element.GetQualifiedName().eahs().Component2;
			// ResolvePrefix returns the element's own prefix if it is mapped to the namespace,
			// otherwise the most recently added mapped prefix, and null if the namespace has no
			// mapping.
			NullableText resolvedPrefix = ResolvePrefix(prefix, scope.Mappings, namespaceUri);
			// The MarkerKey7 prefix is always kept, even when it is not mapped.
			if (Config2.MarkerKeys.MarkerKey7.Equals(prefix))
			{
				resolvedPrefix = Config2.MarkerKeys.MarkerKey7;
			}
			if (!NullableText.IsNull(resolvedPrefix))
			{
				scope.Buffer.Append(resolvedPrefix);
				scope.Buffer.Append(':');
				scope.Buffer.Append(element.LocalName);
				Write(scope.Buffer.ToString());
				// A default namespace declared on this element becomes the scope's current
				// namespace, with empty meaning none. MarkerKey5 never becomes current.
				if (!NullableText.IsNull(defaultNamespace) && !Config2.MarkerKeys.MarkerKey5.Equals(defaultNamespace))
				{
					scope.Current = ((!NullableText.IsNullOrEmpty(defaultNamespace)) ? defaultNamespace : NullableText.Null);
				}
			}
			else if (!NullableText.IsNull(prefix))
			{
				// The prefix is not yet mapped to this namespace. If this element's own attributes
				// already bind the same prefix name, a generated prefix is used instead so the two
				// do not clash.
				if (declaredPrefixes.ContainsKey(prefix))
				{
					prefix = GeneratePrefix(scope.Mappings, namespaceUri, ref scope.Depth);
				}
				if (scope.Mappings.ContainsKey(namespaceUri))
				{
					scope.Mappings[namespaceUri].Add(prefix);
				}
				else
				{
					scope.Mappings[namespaceUri] = new List<NullableText>
					{
						prefix
					};
				}
				scope.Buffer.Append(prefix);
				scope.Buffer.Append(':');
				scope.Buffer.Append(element.LocalName);
				Write(scope.Buffer.ToString());
				// Writes a declaration binding the chosen prefix to the namespace, escaping the
				// URI as an attribute value.
				Write(' ');
				Write(Config2.MarkerKeys.MarkerKey7);
				Write(':');
				Write(prefix);
				Write(StringDecoder2.GetString(1580270202));
				Write(EncodeAttributeValue(namespaceUri.GetText(), handle));
				Write(StringDecoder2.GetString(1580700880));
				if (!NullableText.IsNull(defaultNamespace))
				{
					scope.Current = ((!NullableText.IsNullOrEmpty(defaultNamespace)) ? defaultNamespace : null);
				}
			}
			else if (NullableText.IsNull(defaultNamespace) || !defaultNamespace.Equals(namespaceUri))
			{
				// There is no prefix, and the element declares no default namespace or declares a
				// different one. So the bare name is written along with a default declaration for
				// the element's namespace, which also becomes current.
				defaultNamespaceDeclared = true;
				scope.Buffer.Append(element.LocalName);
				Write(scope.Buffer.ToString());
				scope.Current = namespaceUri;
				Write(' ');
				Write(Config2.MarkerKeys.MarkerKey7);
				Write(StringDecoder2.GetString(1580270202));
				Write(EncodeAttributeValue(namespaceUri.GetText(), handle));
				Write(StringDecoder2.GetString(1580700880));
			}
			else
			{
				// The element's own default declaration already names this namespace, so only the
				// bare name is written here.
				scope.Buffer.Append(element.LocalName);
				Write(scope.Buffer.ToString());
				scope.Current = namespaceUri;
			}
		}
		// Reset for each element so that duplicate checks cover only this start tag.
		writtenAttributes = new List<System.Tuple<NullableText, NullableText>>();
	}
	
	/// <summary>
	/// Writes the leading space and qualified name of one attribute, followed by a fixed suffix. It
	/// returns false, writing nothing, when the attribute is a namespace declaration that is
	/// already covered.
	/// </summary>
	public override bool SIAE7NtUvOMp(Element6 element, LookupKey2 attribute, ScopeHandle handle)
	{
		System.Tuple<NullableText, NullableText> item = new System.Tuple<NullableText, NullableText>(attribute.GetSecondQualifier(), attribute.GetFirstQualifier());
		// With a shared handle, a repeated (namespace, name) pair throws instead of writing a
		// duplicate.
		if (handle.GetIsShared() && writtenAttributes.Contains(item))
		{
			ThrowHelper.ThrowError11Default();
		}
		writtenAttributes.Add(item);
		NullableText namespaceUri = attribute.GetSecondQualifier();
		NullableText prefix = NullableText.Null;
		if (!NullableText.IsNull(namespaceUri))
		{
			prefix = ResolvePrefix(attribute.GetThirdQualifier(), scope.Mappings, namespaceUri);
			if (Config2.MarkerKeys.MarkerKey6.Equals(namespaceUri))
			{
				// MarkerKey6 attributes are skipped in three cases: when their value is
				// MarkerKey5, when they are unprefixed and the default was already handled, or
				// when their binding is already in the scope mappings without matching this
				// element's own declaration.
				if (Config2.MarkerKeys.MarkerKey5.Equals(attribute.GetQualifier()))
				{
					return false;
				}
				if (NullableText.IsNull(attribute.GetThirdQualifier()) && defaultNamespaceDeclared)
				{
					return false;
				}
				if (!NullableText.IsNull(attribute.GetThirdQualifier()) && (!declaredPrefixes.ContainsKey(attribute.GetFirstQualifier()) || !declaredPrefixes[attribute.GetFirstQualifier()].Equals(attribute.GetQualifier())))
				{
					if (scope.Mappings.ContainsKey(attribute.GetQualifier()) && scope.Mappings[attribute.GetQualifier()].Contains(attribute.GetFirstQualifier()))
					{
						return false;
					}
				}
				// With a shared handle, a MarkerKey6 attribute whose value is null or empty
				// throws.
				if (handle.GetIsShared() && NullableText.IsNullOrEmpty(attribute.GetQualifier()))
				{
					ThrowHelper.ThrowError11Default();
				}
				if (Config2.MarkerKeys.MarkerKey7.Equals(attribute.GetThirdQualifier()))
				{
					prefix = Config2.MarkerKeys.MarkerKey7;
				}
			}
			else if (NullableText.IsNull(prefix))
			{
				// A namespaced attribute with no in-scope prefix gets a generated prefix, whose
				// declaration is written just before the attribute.
				prefix = GeneratePrefix(scope.Mappings, namespaceUri, ref scope.Depth);
				Write(' ');
				Write(StringDecoder2.GetString(1580269599));
				Write(prefix);
				Write(StringDecoder2.GetString(1580270202));
				Write(EncodeAttributeValue(namespaceUri.GetText(), handle));
				Write(StringDecoder2.GetString(1580700880));
			}
		}
		Write(' ');
		if (!NullableText.IsNull(prefix))
		{
			Write(prefix);
			Write(StringDecoder2.GetString(1580706436));
		}
		// With a shared handle, this throws for a name that contains the same separator string
		// written after the prefix, and for a MarkerKey6 name that has no namespace.
		if (handle.GetIsShared() && (attribute.GetFirstQualifier().Contains(StringDecoder2.GetString(1580706436)) || (Config2.MarkerKeys.MarkerKey6.Equals(attribute.GetFirstQualifier()) && NullableText.IsNull(namespaceUri))))
		{
			ThrowHelper.ThrowError11Default();
		}
		Write(attribute.GetFirstQualifier() + StringDecoder2.GetString(1580636868));
		return true;
	}
	
	public override string EncodeAttributeValue(string value, ScopeHandle handle)
	{
		// A null value becomes empty; otherwise &, <, > and double quotes are escaped.
		return (value == null) ? string.Empty : EscapeMarkup(value, true);
	}
	
	public override void EndElement(Element6 element, ScopeHandle handle)
	{
		ComponentKey name = element.GetQualifiedName().eahs();
		// Elements in the MarkerKey1 namespace self-close only when they have no children and
		// IsExcludedA holds for their name. A space is written before the slash.
		if (Config2.MarkerKeys.MarkerKey1.Equals(name.Component3) && element.Children.Length == 0 && Config2.ActionKeys.IsExcludedA(element.GetQualifiedName()))
		{
			Write(' ');
			Write('/');
			handle.SetIsActive(true);
		}
		// Elements in any other namespace self-close whenever they have no first child. Marking
		// the handle active tells OnWritingElement to skip the end tag.
		if (!Config2.MarkerKeys.MarkerKey1.Equals(name.Component3) && element.FirstChild == null)
		{
			Write('/');
			handle.SetIsActive(true);
		}
		Write('>');
	}
	
	private string EscapeMarkup(string text, bool escapeQuotes)
	{
		// Works in two passes. The first pass adds each entity's extra length (entity length minus
		// one), and the input is returned unchanged if nothing needs escaping. The second pass
		// fills an array of exactly that size. For example, "a<b&c" is 5 characters, plus 3 for <
		// and 4 for &, giving 12, which is the length of "a&lt;b&amp;c".
		int length = text.Length;
		foreach (char ch in text)
		{
			if (ch == '&')
			{
				length += 4;
			}
			else if (ch == '<' || ch == '>')
			{
				length += 3;
			}
			else if (escapeQuotes && ch == '"')
			{
				length += 5;
			}
		}
		if (length == text.Length)
		{
			return text;
		}
		char[] buffer = new char[length];
		int index = 0;
		foreach (char ch in text)
		{
			if (ch == '&')
			{
				buffer[index++] = '&';
				buffer[index++] = 'a';
				buffer[index++] = 'm';
				buffer[index++] = 'p';
				buffer[index++] = ';';
			}
			else if (ch == '<')
			{
				buffer[index++] = '&';
				buffer[index++] = 'l';
				buffer[index++] = 't';
				buffer[index++] = ';';
			}
			else if (ch == '>')
			{
				buffer[index++] = '&';
				buffer[index++] = 'g';
				buffer[index++] = 't';
				buffer[index++] = ';';
			}
			else if (escapeQuotes && ch == '"')
			{
				buffer[index++] = '&';
				buffer[index++] = 'q';
				buffer[index++] = 'u';
				buffer[index++] = 'o';
				buffer[index++] = 't';
				buffer[index++] = ';';
			}
			else
			{
				buffer[index++] = ch;
			}
		}
		return new string(buffer);
	}
	
	private NullableText CollectNamespaceDeclarations(Element6 element, Dictionary<NullableText, List<NullableText>> mappings, Dictionary<NullableText, NullableText> prefixes)
	{
		// Returns the value of the last unprefixed MarkerKey6 attribute, or Null if there is none.
		NullableText result = NullableText.Null;
		if (element.HasAttributes())
		{
			ItemSet5 attributes = element.GetAttributeList();
			int count = attributes.Count();
			for (int i = 0; i < count; i++)
			{
				LookupKey2 attribute = attributes.GetItem(i);
				NullableText namespaceUri = attribute.GetSecondQualifier();
				NullableText prefix = attribute.GetThirdQualifier();
				if (Config2.MarkerKeys.MarkerKey6.Equals(namespaceUri))
				{
					if (NullableText.IsNull(prefix))
					{
						result = attribute.GetQualifier();
						continue;
					}
					// A prefixed declaration adds its name to the mapping list for its value and
					// records name-to-value in prefixes. Values equal to MarkerKey5 are ignored.
					NullableText key = attribute.GetFirstQualifier();
					NullableText value = attribute.GetQualifier();
					if (!Config2.MarkerKeys.MarkerKey5.Equals(value))
					{
						if (NullableText.IsNullOrEmpty(value))
						{
							// An empty value is keyed as Null in the mappings but stored as Empty
							// in the prefixes dictionary.
							value = NullableText.Null;
						}
						if (mappings.ContainsKey(value))
						{
							List<NullableText> list = mappings[value];
							if (list == null)
							{
								list = new List<NullableText>();
							}
							else if (list.Contains(key))
							{
								// If the name is already listed for this namespace, it is not
								// added again, nor recorded in prefixes.
								continue;
							}
							list.Add(key);
						}
						else
						{
							mappings.Add(value, new List<NullableText>
							{
								key
							});
						}
						if (NullableText.IsNullOrEmpty(value))
						{
							value = NullableText.Empty;
						}
						prefixes.Add(key, value);
					}
				}
			}
		}
		return result;
	}
	
	private NullableText ResolvePrefix(NullableText prefix, Dictionary<NullableText, List<NullableText>> mappings, NullableText namespaceUri)
	{
		// For example, with mappings[ns] = [a, b], asking for a returns a and asking for c returns
		// b; a namespace that is not mapped returns null.
		if (!mappings.ContainsKey(namespaceUri))
		{
			return null;
		}
		List<NullableText> list = mappings[namespaceUri];
		if (list.Contains(prefix))
		{
			return prefix;
		}
		return list[list.Count - 1];
	}
	
	private NullableText GeneratePrefix(Dictionary<NullableText, List<NullableText>> mappings, NullableText namespaceUri, ref int counter)
	{
		// The counter is incremented through ref, so the caller's scope depth advances and the
		// next generated prefix gets a different number. The new prefix is registered for the
		// namespace before it is returned.
		NullableText prefix = NullableText.FromString(StringDecoder2.GetString(1580722627) + counter);
		counter++;
		if (mappings.ContainsKey(namespaceUri))
		{
			mappings[namespaceUri].Add(prefix);
		}
		else
		{
			mappings[namespaceUri] = new List<NullableText>
			{
				prefix
			};
		}
		return prefix;
	}
}
