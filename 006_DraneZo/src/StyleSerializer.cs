/*
 * Turns CSS rules, rule lists, style sheets, values and style declarations into text. The static
 * Serialize overloads create a new instance, write into a StringWriter and return what was
 * written. The public Write overloads wrap the TextWriter and settings in a ProcessingScope that
 * is disposed afterwards. The private overloads dispatch by rule type or value type and recurse
 * through nested rules, declarations and lists. Around each part they call paired Begin/End hooks
 * or Write hooks on the scope's context, which produces the actual text. When no settings are
 * given, a new DocumentContext3 is used.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

internal sealed class StyleSerializer : IDocumentWriter
{
	public static string Serialize(ICssRule a)
	{
		return Serialize(a, new DocumentContext3());
	}

	public static string Serialize(ICssRule a, WriterSettings b)
	{
		string result;
		// The builder is read inside the using block, before the StringWriter is disposed.
		using (StringWriter stringWriter = new StringWriter())
		{
			new StyleSerializer().Write(a, stringWriter, b);
			result = stringWriter.GetStringBuilder().ToString();
		}
		return result;
	}

	public static string Serialize(ICssRuleList a)
	{
		return Serialize(a, new DocumentContext3());
	}

	public static string Serialize(ICssRuleList a, WriterSettings b)
	{
		string result;
		using (StringWriter stringWriter = new StringWriter())
		{
			new StyleSerializer().Write(a, stringWriter, b);
			result = stringWriter.GetStringBuilder().ToString();
		}
		return result;
	}

	public static string Serialize(StyleSheet a)
	{
		return Serialize(a, new DocumentContext3());
	}

	public static string Serialize(StyleSheet a, WriterSettings b)
	{
		string result;
		using (StringWriter stringWriter = new StringWriter())
		{
			new StyleSerializer().Write(a, stringWriter, b);
			result = stringWriter.GetStringBuilder().ToString();
		}
		return result;
	}

	public static string Serialize(CssValue3 a)
	{
		return Serialize(a, new DocumentContext3());
	}

	public static string Serialize(CssValue3 a, WriterSettings b)
	{
		string result;
		using (StringWriter stringWriter = new StringWriter())
		{
			new StyleSerializer().WriteDeclaration(a, stringWriter, b);
			result = stringWriter.GetStringBuilder().ToString();
		}
		return result;
	}

	public static string Serialize(ICssStyleDeclaration a)
	{
		return Serialize(a, new DocumentContext3());
	}

	public static string Serialize(ICssStyleDeclaration a, WriterSettings b)
	{
		string result;
		using (StringWriter stringWriter = new StringWriter())
		{
			new StyleSerializer().WriteStyleRule(a, stringWriter, b);
			result = stringWriter.GetStringBuilder().ToString();
		}
		return result;
	}

	public void Write(ICssRule a, TextWriter b)
	{
		Write(a, b, new DocumentContext3());
	}

	public void Write(ICssRule a, TextWriter b, WriterSettings c)
	{
		// The using block disposes the scope even if writing throws.
		using (ProcessingScope scope = new ProcessingScope(a, b, c))
		{
			Write(a, scope);
		}
	}

	public void Write(ICssRuleList a, TextWriter b)
	{
		Write(a, b, new DocumentContext3());
	}

	public void Write(ICssRuleList a, TextWriter b, WriterSettings c)
	{
		using (ProcessingScope scope = new ProcessingScope(a, b, c))
		{
			Write(a, scope);
		}
	}

	public void Write(StyleSheet a, TextWriter b)
	{
		Write(a, b, new DocumentContext3());
	}

	public void Write(StyleSheet a, TextWriter b, WriterSettings c)
	{
		using (ProcessingScope scope = new ProcessingScope(a, b, c))
		{
			Write(a, scope);
		}
	}

	public void WriteDeclaration(CssValue3 a, TextWriter b)
	{
		WriteDeclaration(a, b, new DocumentContext3());
	}

	public void WriteDeclaration(CssValue3 a, TextWriter b, WriterSettings c)
	{
		// A lone value has no owning rule, so this scope is built from only the writer and
		// settings.
		using (ProcessingScope scope = new ProcessingScope(b, c))
		{
			Write(a, scope);
		}
	}

	public void WriteStyleRule(ICssStyleDeclaration a, TextWriter b)
	{
		WriteStyleRule(a, b, new DocumentContext3());
	}

	public void WriteStyleRule(ICssStyleDeclaration a, TextWriter b, WriterSettings c)
	{
		using (ProcessingScope scope = new ProcessingScope(a, b, c))
		{
			Write(a, scope);
		}
	}

	public void WriteDeclarations(TextWriter a, IList<CssValue3> b)
	{
		using ProcessingScope scope = new ProcessingScope(a, (WriterSettings)new DocumentContext3());
		
		for (int i = 0; i < Enumerable.Count<CssValue3>((IEnumerable<CssValue3>)b); i++)
		{
			Write(b[i], scope);
			if (i < Enumerable.Count<CssValue3>((IEnumerable<CssValue3>)b) - 1)
			{
				scope.GetContext().WriteText(StringDecoder2.GetString(1580704150), scope);
			}
		}
	}

	private void Write(ICssRule a, ProcessingScope b)
	{
		// Rule kinds without children go straight to a context writer, while rules that contain
		// other rules or declarations recurse through the private overloads below. A type code not
		// listed writes nothing.
		switch (a.Type)
		{
		default:
			break;
		case 2:
			b.GetContext().WriteCharsetRule((ICssCharsetRule)a, b);
			break;
		case 11:
			b.GetContext().WriteCounterStyleRule((ICssCounterStyleRule)a, b);
			break;
		case 5:
			Write((ItemRecord)a, b);
			break;
		case 3:
			b.GetContext().WriteImportRule((ICssImportRule)a, b);
			break;
		case 7:
			Write((ICssKeyframesRule)a, b);
			break;
		case 8:
			Write((ICssKeyframeRule)a, b);
			break;
		case 4:
			Write((ICssMediaRule)a, b);
			break;
		case 6:
			Write((ICssPageRule)a, b);
			break;
		case 9:
			Write((ICssMarginRule)a, b);
			break;
		case 1:
			Write((ICssStyleRule)a, b);
			break;
		case 0:
			b.GetContext().WriteOtherRule((MaskNode)a, b);
			break;
		}
	}

	private void Write(StyleSheet a, ProcessingScope b)
	{
		// The rule list is written between the style sheet's Begin and End hooks; the nested rule
		// writers below follow the same pattern.
		b.GetContext().BeginStyleSheet(a, b);
		Write(a.CssRules, b);
		b.GetContext().EndStyleSheet(a, b);
	}

	private void Write(ICssRuleList a, ProcessingScope b)
	{
		for (int i = 0; i < a.Length; i++)
		{
			b.GetContext().BeginRuleListItem(a, i, b);
			Write(a[i], b);
			b.GetContext().EndRuleListItem(a, i, b);
		}
	}

	private void Write(ItemRecord a, ProcessingScope b)
	{
		b.GetContext().BeginItemRecord(a, b);
		Write(a.Style, b);
		b.GetContext().EndItemRecord(a, b);
	}

	private void Write(ICssKeyframesRule a, ProcessingScope b)
	{
		b.GetContext().BeginKeyframesRule(a, b);
		Write(a.CSSRules, b);
		b.GetContext().EndKeyframesRule(a, b);
	}

	private void Write(ICssKeyframeRule a, ProcessingScope b)
	{
		b.GetContext().BeginKeyframeRule(a, b);
		Write(a.Style, b);
		b.GetContext().EndKeyframeRule(a, b);
	}

	private void Write(ICssMediaRule a, ProcessingScope b)
	{
		b.GetContext().BeginMediaRule(a, b);
		Write(a.CssRules, b);
		b.GetContext().EndMediaRule(a, b);
	}

	private void Write(ICssMarginRule a, ProcessingScope b)
	{
		b.GetContext().BeginMarginRule(a, b);
		Write(a.Style3, b);
		b.GetContext().EndMarginRule(a, b);
	}

	private void Write(ICssPageRule a, ProcessingScope b)
	{
		b.GetContext().BeginPageRule(a, b);
		Write(a.style, b);
		// The page rule's declarations are written first, followed by the rules held in its
		// context as a rule list. This cast requires that the page rule is a CssStyleRule2.
		Write((ICssRuleList)((CssStyleRule2)a).GetContext(), b);
		b.GetContext().EndPageRule(a, b);
	}

	private void Write(ICssStyleRule a, ProcessingScope b)
	{
		b.GetContext().BeginStyleRule(a, b);
		Write(a.Style, b);
		b.GetContext().EndStyleRule(a, b);
	}

	public void Serialize(Element6 a, LookupKey2 b, TextWriter c)
	{
		Serialize(a, b, c, new DocumentContext3());
	}

	public void Serialize(Element6 a, LookupKey2 b, TextWriter c, WriterSettings d)
	{
		// An element without a style writes only the qualifier text of the key. A styled element
		// writes its style declaration using the given settings.
		if (!(a is IHasStyle2 styled))
		{
			c.Write(b.GetQualifier().GetText());
		}
		else
		{
			WriteStyleRule(styled.Style2, c, d);
		}
	}

	private void Write(ICssStyleDeclaration a, ProcessingScope b)
	{
		CssStyleDeclaration declaration = (CssStyleDeclaration)a;
		// The work is done on a cloned scope, so the ownership flag set here does not reach the
		// caller's scope. The clone is disposed when the declaration is finished.
		using (ProcessingScope scope = b.Clone())
		{
			b = scope;
			b.SetIsOwned(a is LazyNodeList);
			// Holds every name already written or covered by a shorthand, which keeps each
			// property from being written twice.
			List<string> list = new List<string>();
			string text = default(string);
			for (int i = 0; i < a.Length3; i++)
			{
				text = a[i];
				if (list.Contains(text))
				{
					continue;
				}
				NodeState nodeState = declaration.FindEntryByName(text);
				PropertyHandlerBase selector = declaration.Engine.GetProperty(nodeState.GetTypeCode());
				// num is the position passed to BeginDeclaration for a plain property. It is
				// advanced by the number of names that shorthands and cached entries consume.
				int num = i;
				foreach (string item in declaration.Engine.ExpandShorthand(text))
				{
					if (list.Contains(item))
					{
						continue;
					}
					int num2 = declaration.Engine.GetPropertyIndex(item);
					DependencyResolver resolver = (DependencyResolver)declaration.Engine.GetProperty(num2);
					List<string> dependencyKeys = resolver.GetDependencyKeys();
					bool IsDependency(string x)
					{
						return dependencyKeys.Contains(x);
					}
					// If any name already handled is one of this resolver's dependency keys, the
					// expanded name is marked as handled and nothing is written for it.
					if (Enumerable.Any<string>((IEnumerable<string>)list, IsDependency))
					{
						list.Add(item);
						continue;
					}
					// A non-null unique value is written as a shorthand, and its dependency keys
					// and expanded keys are then marked as handled. For example, at i = 2 with
					// three expanded keys, num becomes 5.
					CssValueList resolved = resolver.ResolveUnique(declaration);
					if ((CssValue3)resolved != (CssValue3)null)
					{
						b.GetContext().BeginShorthand(declaration, i, b, item);
						Write(resolved, b);
						b.GetContext().EndShorthand(declaration, i, b, item, nodeState.IsHidden());
						list.AddRange((IEnumerable<string>)dependencyKeys);
						List<string> list3 = resolver.ExpandKeys(declaration.Engine, item);
						list.AddRange((IEnumerable<string>)list3);
						int num3 = list3.Count;
						num += num3;
					}
					// Each entry in the resolver's resolution cache is written as an empty
					// declaration at that name's own index and is marked as handled. num then
					// advances by the number of cache entries.
					Dictionary<string, CssValue3> dictionary = resolver.GetResolutionCache();
					if (dictionary.Count > 0)
					{
						foreach (KeyValuePair<string, CssValue3> item2 in dictionary)
						{
							int num4 = declaration.IndexOfName(item2.Key);
							b.GetContext().BeginDeclaration(declaration, list.Count, num4, b);
							b.GetContext().WriteText(string.Empty, b);
							b.GetContext().EndDeclaration(declaration, num4, b);
							list.Add(item2.Key);
						}
						int num5 = dictionary.Count;
						num += num5;
					}
					// The expanded name is marked as handled whether or not anything was written
					// for it.
					list.Add(item);
				}
				if (!list.Contains(text))
				{
					CssValue3 value = nodeState.GetData();
					// A value is skipped when it is null, or when it compares equal to the
					// handler's initial value and its entry is visible. Every other value is
					// written.
					if (!(value == null) && (!(value == selector.GetInitialValue()) || !nodeState.IsVisible()))
					{
						b.GetContext().BeginDeclaration(a, num, i, b);
						Write(value, b);
						b.GetContext().EndDeclaration(a, i, b);
						list.Add(text);
					}
				}
			}
		}
	}

	private void Write(CssValue3 a, ProcessingScope b)
	{
		// Unrecognized value types fall back to their CSSText.
		switch (a.CSSValueType)
		{
		default:
			b.GetContext().WriteText(a.CSSText, b);
			break;
		case 2:
			Write((CssValueList)a, b);
			break;
		case 1:
			Write((CssPrimitiveValue)a, b);
			break;
		case 0:
			b.GetContext().WriteStrokeNode((StrokeNode)a, b);
			break;
		}
	}

	private void Write(CssPrimitiveValue a, ProcessingScope b)
	{
		ushort primitiveType = a.PrimitiveType;
		// Code 21 goes to the color parser writer, 22 to the raw-value writer and 27 to the
		// color-value writer. Any other primitive type writes its CSSText.
		if (primitiveType != 21)
		{
			switch (primitiveType)
			{
			default:
				b.GetContext().WriteText(a.CSSText, b);
				break;
			case 22:
				b.GetContext().WriteRawValue((RawCssValue)a, b);
				break;
			case 27:
				b.GetContext().WriteColorValue((CssColorValue)a, b);
				break;
			}
		}
		else
		{
			b.GetContext().WriteColorParser((ColorParser)a, b);
		}
	}

	private void Write(CssValueList a, ProcessingScope b)
	{
		for (int i = 0; i < a.Length; i++)
		{
			// Each list item is wrapped in hooks that receive its index, so the context can place
			// separators between items.
			b.GetContext().BeginListItem(a, i, b);
			Write(a[i], b);
			b.GetContext().EndListItem(a, i, b);
		}
	}
}
