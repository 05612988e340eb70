internal sealed partial class ReportBuilder4 {
	/// <summary>
	/// Source tree. Render reads its TableNodes and runs its four preparation passes before
	/// rendering any node.
	/// </summary>
	public MarkupLoader Document;
	/// <summary>
	/// Render resets this to zero, and each RenderNode call adds one, so after a render it holds
	/// the number of nodes visited.
	/// </summary>
	private long nodeCount;
	private string sourceName = string.Empty;
	/// <summary>
	/// RenderText appends the raw text of every rendered text element here, before case changes or
	/// whitespace handling. Render does not clear it, so it keeps growing across repeated renders
	/// on the same builder.
	/// </summary>
	private string collectedText = string.Empty;
	/// <summary>
	/// Instance-wide settings that RenderText changes: hasEntities is set when numeric codes appear
	/// in content or when one whitespace mode is used, and border receives the set built for a
	/// filler element.
	/// </summary>
	private FontSettings fontSettings = new FontSettings();
	/// <summary>
	/// pendingItems and completedItems are both cleared each time a table element is rendered, so a
	/// nested table clears what its enclosing table had put in them.
	/// </summary>
	public System.Collections.ArrayList pendingItems = new System.Collections.ArrayList();
	public System.Collections.ArrayList completedItems = new System.Collections.ArrayList();
	/// <summary>
	/// Keys are the count at the time of insertion (0, 1, 2 and so on), so each added rectangle
	/// gets the next integer key. Render replaces the table for every top-level step, so keys
	/// restart at 0 for each step.
	/// </summary>
	private System.Collections.Hashtable regions = new System.Collections.Hashtable();
	/// <summary>
	/// Only stores the loader and the name. No preparation or rendering happens until Render is
	/// called.
	/// </summary>
	public ReportBuilder4(MarkupLoader document, string name) {
		this.sourceName = name;
		this.Document = document;
	}

	/// <summary>
	/// Renders every top-level step of Document into one string while the thread culture is
	/// switched, so culture-sensitive conversions during the walk, such as i.ToString() and
	/// ToUpper, use that culture rather than the caller's. The caller's culture is restored on each
	/// exit: the early empty return, normal completion and the catch. On an exception the output
	/// built so far is logged and returned as it stands, so a caller can receive a result without
	/// its closing string.
	/// </summary>
	public string Render() {
		string text = null;
		// Output starts with a fixed opening string and ends with a fixed closing string. Between
		// them, each step adds a wrapper only when its body is non-empty.
		string output = StringDecoder2.GetString(1580689981);
		System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
		try {
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624));
			// With no table nodes the result is empty, without even the opening and closing
			// strings. The culture is restored by hand here because this return skips the restore
			// at the end of the try.
			if (this.Document.TableNodes.Count < 1) {
				// Must run before the return, because the catch below only restores the culture on
				// an exception.
				System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
				string result = string.Empty;
				return result;
			}
			// nodeCount is reset only after the empty check, so an empty document leaves the
			// previous count in place.
			this.nodeCount = 0L;
			// These four passes run in this fixed order, once per Render call, before the loop
			// renders any step.
			this.Document.ResolveReferences();
			this.Document.ApplyStyles();
			this.Document.InitializeNamespaces();
			this.Document.ProcessDocument();
			for (int i = 0; i < this.Document.TableNodes.Count; i++) {
				// The as-cast yields null for a node that is not a RoutingStep. The Attributes
				// access below then throws, and the catch logs the error and returns the partial
				// output.
				RoutingStep step = this.Document.TableNodes[i] as RoutingStep;
				// A new regions table and a new root context for each step keep region keys and
				// list, session and header state from one step out of the next.
				this.regions = new System.Collections.Hashtable();
				ReportBuilder4.RenderContext context = new ReportBuilder4.RenderContext();
				if (step.Attributes.ContainsKey(StringDecoder2.GetString(1580718051))) {
					// sectionName keeps its empty default when the step has no such attribute.
					context.sectionName = (step.Attributes[StringDecoder2.GetString(1580718051)] as NamedReference).Value;
				}
				// kind is a fixed prefix followed by the step index. For example, the third step
				// (i = 2) gets the prefix followed by "2".
				context.kind = StringDecoder2.GetString(1580690121) + i.ToString();
				// Runs before the body so that BuildSectionStyle can record key and targetNode on
				// the same context the body is then rendered with.
				string sectionStyle = ReportBuilder4.BuildSectionStyle(context, step);
				string body = string.Empty;
				// A step without children gets an empty body and so adds nothing to the output.
				if (step.Children.Count > 0) {
					body += this.RenderNode(step, context, 0);
				}
				// A step with an empty body adds no wrapper at all. Otherwise the opening includes
				// the style only when the section style is non-empty, and a fixed plain opening is
				// used when it is empty.
				if (body.Length > 0) {
					if (sectionStyle.Length > 0) {
						output = output + StringDecoder2.GetString(1580690132) + sectionStyle + StringDecoder2.GetString(1580708027);
					}
					else {
						output += StringDecoder2.GetString(1580690144);
					}
					output += body;
					output += StringDecoder2.GetString(1580690167);
				}
			}
			// The closing string is added even when every step produced an empty body.
			output += StringDecoder2.GetString(1580690053);
			System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
			text = output;
		}
		catch (System.Exception exception) {
			// Restores the culture before logging, so ErrorLog.Write runs under the caller's
			// culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
			ErrorLog.Write(exception);
			text = output;
		}
		return text;
	}

	/// <summary>
	/// Finds the style definition for a step by name and converts it into style text. The name
	/// comes from one of two properties, and the second wins when both exist. It is looked up as
	/// one element kind and, if that fails, as another. For the second kind, up to four name
	/// references are followed in turn (two checks on a limiter child, the first field of a field
	/// list, and a command child). Each replaces section with the node found under the new name, so
	/// the last one present decides. The result is empty when there is no name, no section or no
	/// style child, and on any exception.
	/// </summary>
	private static string BuildSectionStyle(ReportBuilder4.RenderContext logger, ReportElement obj) {
		string result = string.Empty;
		try {
			string text = string.Empty;
			if (obj.Properties.Contains(StringDecoder2.GetString(1580716958))) {
				text = (obj.Properties[StringDecoder2.GetString(1580716958)] as string);
			}
			// Checked after the first property, so it overrides it when both are present.
			if (obj.Properties.Contains(StringDecoder2.GetString(1580716034))) {
				text = (obj.Properties[StringDecoder2.GetString(1580716034)] as string);
			}
			if (string.IsNullOrEmpty(text)) {
				string emptyResult = string.Empty;
				return emptyResult;
			}
			// The search starts at the root of the whole tree, not the step's own subtree, so a
			// definition can sit anywhere in the document.
			ReportElement section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), text);
			if (section == null) {
				section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580717016), StringDecoder2.GetString(1580716034), text);
			}
			if (section != null) {
				// key and targetNode record the first match, before any redirect below replaces
				// section.
				logger.key = text;
				logger.targetNode = section;
				if (section.ElementName().Equals(StringDecoder2.GetString(1580717016))) {
					MarkupLoader.FindChildOfType(section, StringDecoder2.GetString(1580690066), out ReportElement limiterNode);
					// Redirects only when the limiter has a flag attribute with one exact value.
					// The new name is then read from a different attribute of the same limiter.
					if (limiterNode != null && (limiterNode as AttemptLimiter).Attributes.Contains(StringDecoder2.GetString(1580692811)) && ((AttemptLimiter)limiterNode).Attributes[StringDecoder2.GetString(1580692811)] as string == StringDecoder2.GetString(1580692817)) {
						string limiterName = ((NamedConfiguration)((AttemptLimiter)limiterNode).Attributes[StringDecoder2.GetString(1580716958)]).Value;
						section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), limiterName);
					}
					// This check is independent of the one above. When both apply, the node found
					// here replaces the one found there.
					if (limiterNode != null && ((AttemptLimiter)limiterNode).Attributes.Contains(StringDecoder2.GetString(1580716958))) {
						string limiterName2 = (((AttemptLimiter)limiterNode).Attributes[StringDecoder2.GetString(1580716958)] as NamedConfiguration).Value;
						section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), limiterName2);
					}
					// The field list is searched under whatever section the redirects left, and
					// only the first field child's name is used.
					MarkupLoader.FindChildOfType(section, StringDecoder2.GetString(1580716967), out ReportElement fieldList);
					if (fieldList != null) {
						MarkupLoader.FindChildOfType(fieldList, StringDecoder2.GetString(1580716633), out ReportElement fieldNode);
						// When the field list has no field child, this line throws, and the catch
						// makes the method return an empty string.
						string fieldName = ((fieldNode as FieldNodeBase).Attributes[StringDecoder2.GetString(1580716958)] as NamedConfiguration).Value;
						section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), fieldName);
					}
					// Command lookup comes last, so when a command child exists its target is the
					// final section.
					MarkupLoader.FindChildOfType(section, StringDecoder2.GetString(1580717053), out ReportElement commandNode);
					if (commandNode != null) {
						string commandName = ((commandNode as SingleUseCommand).Attributes[StringDecoder2.GetString(1580716958)] as NamedConfiguration).Value;
						section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), commandName);
					}
				}
			}
			if (section != null) {
				// Style text is produced only when the final section has a style child. Both the
				// section's own attributes and the style child's are rendered, with the section's
				// text first.
				MarkupLoader.FindChildOfType(section, StringDecoder2.GetString(1580716094), out ReportElement styleNode);
				if (styleNode == null) {
					result = string.Empty;
				} else {
					// result is still empty at this point, so += here just starts the string.
					result += ReportBuilder4.BuildStyle(section);
					result += ReportBuilder4.BuildStyle(styleNode);
				}
			}
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
		return result;
	}

	/// <summary>
	/// Reports whether any key of the table contains args as text. For example, keys "ab" and "xyz"
	/// with args "y" give true. An empty table gives false. Keys are cast to string, so a
	/// non-string key throws, and that or any other failure is logged and reported as false.
	/// </summary>
	private static bool HasKeyContaining(System.Collections.Hashtable edata, string args) {
		try {
			System.Collections.IDictionaryEnumerator enumerator = edata.GetEnumerator();
			try {
				while (enumerator.MoveNext()) {
					System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)enumerator.Current;
					// A key that merely contains args also counts, so callers using this instead
					// of ContainsKey match whole families of related keys.
					if (TextUtil.ContainsText((string)dictionaryEntry.Key, args)) {
						return true;
					}
				}
			}
			finally {
				// Disposes the enumerator only when it implements IDisposable; Hashtable
				// enumerators need nothing further.
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null) {
					disposable.Dispose();
				}
			}
			return false;
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
		return false;
	}

	/// <summary>
	/// Adds up to two fragments. The first attribute adds one when present. The second attribute
	/// adds another, and the third is used only when the second is absent, so the second takes
	/// precedence. Returns empty when none are present.
	/// </summary>
	private static string BuildValueStyle(ReportElement obj) {
		string text = string.Empty;
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725828))) {
			// Uses the field's Text. The list-item branch of RenderNode appends the same attribute
			// again using its Value.
			text = text + StringDecoder2.GetString(1580692838) + (obj.Attributes[StringDecoder2.GetString(1580725828)] as ComputedValueField).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724628))) {
			text = text + StringDecoder2.GetString(1580692855) + (obj.Attributes[StringDecoder2.GetString(1580724628)] as ValueCalculator).Text;
		}
		else if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580671448))) {
			text = text + StringDecoder2.GetString(1580692855) + (obj.Attributes[StringDecoder2.GetString(1580671448)] as ValueFieldProcessor).Text;
		}
		return text;
	}

	/// <summary>
	/// Reads font attributes into a fresh FontSettings through ReadFontSettings. It then adds a
	/// prefix plus value for each non-empty string field and a fixed fragment for each flag that is
	/// set, in the fixed order below. Only the fields tested here reach the output.
	/// </summary>
	private static string BuildFontStyle(ReportElement obj) {
		string text = string.Empty;
		// ReadFontSettings changes only fields whose attribute is present on obj, so absent ones
		// keep whatever a new FontSettings starts with.
		FontSettings settings = new FontSettings();
		settings = ReportBuilder4.ReadFontSettings(settings, obj);
		// These Length checks need every string field to be non-null after ReadFontSettings.
		// Otherwise the method throws, and the exception passes to the caller because nothing here
		// catches it.
		if (settings.fontName.Length > 0) {
			text = text + StringDecoder2.GetString(1580692741) + settings.fontName;
		}
		if (settings.fontFile.Length > 0) {
			text = text + StringDecoder2.GetString(1580692763) + settings.fontFile;
		}
		// Flags add fixed fragments with no value.
		if (settings.isStrikeout) {
			text += StringDecoder2.GetString(1580692770);
		}
		if (settings.isBold) {
			text += StringDecoder2.GetString(1580692938);
		}
		if (settings.fontFamily.Length > 0) {
			text = text + StringDecoder2.GetString(1580692965) + settings.fontFamily;
		}
		if (settings.fontSize.Length > 0) {
			text = text + StringDecoder2.GetString(1580692977) + settings.fontSize;
		}
		if (settings.decimalText.Length > 0) {
			text = text + StringDecoder2.GetString(1580692867) + settings.decimalText;
		}
		if (settings.normalizedValue.Length > 0) {
			text = text + StringDecoder2.GetString(1580692906) + settings.normalizedValue;
		}
		if (settings.textTransform.Length > 0) {
			text = text + StringDecoder2.GetString(1580692913) + settings.textTransform;
		}
		if (settings.isHighlighted) {
			text += StringDecoder2.GetString(1580692574);
		}
		// Two exact values of the mapped font produce their own fixed fragments. Any other value
		// is written with a prefix as it is.
		if (settings.mappedFont.Length > 0) {
			if (settings.mappedFont == StringDecoder2.GetString(1580692577)) {
				text += StringDecoder2.GetString(1580692596);
			}
			else if (settings.mappedFont == StringDecoder2.GetString(1580692508)) {
				text += StringDecoder2.GetString(1580692498);
			}
			else {
				text = text + StringDecoder2.GetString(1580692536) + settings.mappedFont;
			}
		}
		// The percentage fragment is always last. Row rendering checks for this key's text in the
		// style to decide whether to add its own default.
		if (settings.percentage.Length > 0) {
			text = text + StringDecoder2.GetString(1580692677) + settings.percentage;
		}
		return text;
	}

	/// <summary>
	/// Turns one alignment attribute into style text. One value gives one fixed fragment, two other
	/// values share a second fragment, and any other value is written into five fixed-prefix slots.
	/// Returns empty when the attribute is absent.
	/// </summary>
	private static string BuildAlignmentStyle(ReportElement obj) {
		string text = string.Empty;
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580663381))) {
			if ((obj.Attributes[StringDecoder2.GetString(1580663381)] as FallbackNameResolver).Value.Equals(StringDecoder2.GetString(1580663417))) {
				text += StringDecoder2.GetString(1580692690);
			}
			else if ((obj.Attributes[StringDecoder2.GetString(1580663381)] as FallbackNameResolver).Value.Equals(StringDecoder2.GetString(1580663408))) {
				text += StringDecoder2.GetString(1580693331);
			}
			else if ((obj.Attributes[StringDecoder2.GetString(1580663381)] as FallbackNameResolver).Value.Equals(StringDecoder2.GetString(1580693460))) {
				text += StringDecoder2.GetString(1580693331);
			}
			else {
				// The fallback uses Text rather than the Value compared above, and repeats it
				// under several prefixes. With Text "x", the output is the five fixed strings with
				// "x" placed between them four times.
				string value = (obj.Attributes[StringDecoder2.GetString(1580663381)] as FallbackNameResolver).Text;
				text = text + StringDecoder2.GetString(1580693486) + value + StringDecoder2.GetString(1580693385) + value;
				text = text + StringDecoder2.GetString(1580693419) + value + StringDecoder2.GetString(1580693067) + value + StringDecoder2.GetString(1580693098);
			}
		}
		return text;
	}

	/// <summary>
	/// Builds spacing text. A shorthand attribute writes the same value under four prefixes, and
	/// then up to ten per-side attributes each add one more fragment under one of those prefixes.
	/// Fragments are appended, not replaced. With both the shorthand and a per-side value present,
	/// that prefix appears twice and the per-side value comes later.
	/// </summary>
	private static string BuildSpacingStyle(ReportElement obj) {
		string text = string.Empty;
		// Shorthand first, so the per-side fragments below always follow it in the text.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725805))) {
			string spacing = (obj.Attributes[StringDecoder2.GetString(1580725805)] as CommandParser).Text;
			text = text + StringDecoder2.GetString(1580693119) + spacing;
			text = text + StringDecoder2.GetString(1580692997) + spacing;
			text = text + StringDecoder2.GetString(1580693014) + spacing;
			text = text + StringDecoder2.GetString(1580693026) + spacing;
		}
		// Several different attributes share each of the four prefixes. For example, five separate
		// attributes below reuse the second prefix.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725792))) {
			text = text + StringDecoder2.GetString(1580693119) + (obj.Attributes[StringDecoder2.GetString(1580725792)] as ElementNameProvider).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725995))) {
			text = text + StringDecoder2.GetString(1580692997) + (obj.Attributes[StringDecoder2.GetString(1580725995)] as DefaultLabelSource).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725964))) {
			text = text + StringDecoder2.GetString(1580693014) + (obj.Attributes[StringDecoder2.GetString(1580725964)] as ElementNameProvider2).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725982))) {
			text = text + StringDecoder2.GetString(1580693026) + (obj.Attributes[StringDecoder2.GetString(1580725982)] as NameProvider2).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580693193))) {
			text = text + StringDecoder2.GetString(1580693119) + (obj.Attributes[StringDecoder2.GetString(1580693193)] as TypeLabelProvider3).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580693203))) {
			text = text + StringDecoder2.GetString(1580692997) + (obj.Attributes[StringDecoder2.GetString(1580693203)] as DefaultNameProvider6).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580674951))) {
			text = text + StringDecoder2.GetString(1580692997) + (obj.Attributes[StringDecoder2.GetString(1580674951)] as FieldDescriptor4).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580674644))) {
			text = text + StringDecoder2.GetString(1580693119) + (obj.Attributes[StringDecoder2.GetString(1580674644)] as LabelProvider4).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580693236))) {
			text = text + StringDecoder2.GetString(1580692997) + (obj.Attributes[StringDecoder2.GetString(1580693236)] as DisplayLabel).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580693126))) {
			text = text + StringDecoder2.GetString(1580693119) + (obj.Attributes[StringDecoder2.GetString(1580693126)] as PercentageCalculatedField).Text;
		}
		return text;
	}

	/// <summary>
	/// Adds a prefix plus text for each of four independent attributes that is present, in fixed
	/// order. None of them excludes another.
	/// </summary>
	private static string BuildTitleStyle(ReportElement obj) {
		string text = string.Empty;
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580724495))) {
			text = text + StringDecoder2.GetString(1580693142) + (obj.Attributes[StringDecoder2.GetString(1580724495)] as NamedNode2).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580724555))) {
			text = text + StringDecoder2.GetString(1580693154) + (obj.Attributes[StringDecoder2.GetString(1580724555)] as TitledItem).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580724566))) {
			text = text + StringDecoder2.GetString(1580691787) + (obj.Attributes[StringDecoder2.GetString(1580724566)] as CmykLabelProvider).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580724579))) {
			text = text + StringDecoder2.GetString(1580691798) + (obj.Attributes[StringDecoder2.GetString(1580724579)] as DisplayNameProvider3).Text;
		}
		return text;
	}

	/// <summary>
	/// When present, each of three attributes writes its text under three different prefixes, so
	/// all three present give nine fragments.
	/// </summary>
	private static string BuildValueFormatStyle(ReportElement obj) {
		string text = string.Empty;
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580719152))) {
			text = text + StringDecoder2.GetString(1580691836) + (obj.Attributes[StringDecoder2.GetString(1580719152)] as ValueFormatter).Text;
			text = text + StringDecoder2.GetString(1580691718) + (obj.Attributes[StringDecoder2.GetString(1580719152)] as ValueFormatter).Text;
			text = text + StringDecoder2.GetString(1580691749) + (obj.Attributes[StringDecoder2.GetString(1580719152)] as ValueFormatter).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580718429))) {
			text = text + StringDecoder2.GetString(1580691760) + (obj.Attributes[StringDecoder2.GetString(1580718429)] as DiscountCalculator).Text;
			text = text + StringDecoder2.GetString(1580691930) + (obj.Attributes[StringDecoder2.GetString(1580718429)] as DiscountCalculator).Text;
			text = text + StringDecoder2.GetString(1580691961) + (obj.Attributes[StringDecoder2.GetString(1580718429)] as DiscountCalculator).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580719325))) {
			text = text + StringDecoder2.GetString(1580691844) + (obj.Attributes[StringDecoder2.GetString(1580719325)] as PercentageFormula).Text;
			text = text + StringDecoder2.GetString(1580691884) + (obj.Attributes[StringDecoder2.GetString(1580719325)] as PercentageFormula).Text;
			text = text + StringDecoder2.GetString(1580691889) + (obj.Attributes[StringDecoder2.GetString(1580719325)] as PercentageFormula).Text;
		}
		return text;
	}

	/// <summary>
	/// Fills lparams from obj's attributes and returns the same instance. Only attributes that are
	/// present change a field, so a caller can pass an already filled FontSettings and earlier
	/// values survive unless overridden.
	/// </summary>
	private static FontSettings ReadFontSettings(FontSettings lparams, ReportElement obj) {
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580696711))) {
			// Each string field takes the Text of its attribute, and is left unchanged when the
			// attribute is absent.
			lparams.fontName = (obj.Attributes[StringDecoder2.GetString(1580696711)] as ColorValue7).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725482))) {
			lparams.fontFile = (obj.Attributes[StringDecoder2.GetString(1580725482)] as FontFileSource).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724676))) {
			// Scans a class list item by item. Three exact items set bold, italic and underline,
			// and any other item is ignored. Flags are only ever set to true here, never cleared.
			System.Collections.IEnumerator enumerator = (obj.Attributes[StringDecoder2.GetString(1580724676)] as ClassFilter).Items.GetEnumerator();
			try {
				while (enumerator.MoveNext()) {
					string text = (string)enumerator.Current;
					if (text.Equals(StringDecoder2.GetString(1580697638))) {
						lparams.isBold = true;
					}
					if (text.Equals(StringDecoder2.GetString(1580691522))) {
						lparams.isItalic = true;
					}
					if (text.Equals(StringDecoder2.GetString(1580697654))) {
						lparams.isUnderline = true;
					}
				}
			}
			finally {
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null) {
					disposable.Dispose();
				}
			}
		}
		// isPlain is cleared when this attribute's value is any of five listed values. The next
		// check applies the same five values to a different attribute.
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580691539)) && ((obj.Attributes[StringDecoder2.GetString(1580691539)] as ValueResolver).Value.Equals(StringDecoder2.GetString(1580691576)) || (obj.Attributes[StringDecoder2.GetString(1580691539)] as ValueResolver).Value.Equals(StringDecoder2.GetString(1580691466)) || (obj.Attributes[StringDecoder2.GetString(1580691539)] as ValueResolver).Value.Equals(StringDecoder2.GetString(1580691475)) || (obj.Attributes[StringDecoder2.GetString(1580691539)] as ValueResolver).Value.Equals(StringDecoder2.GetString(1580718132)) || (obj.Attributes[StringDecoder2.GetString(1580691539)] as ValueResolver).Value.Equals(StringDecoder2.GetString(1580691494)))) {
			lparams.isPlain = false;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580691507)) && ((obj.Attributes[StringDecoder2.GetString(1580691507)] as DefaultedValueSource).Value.Equals(StringDecoder2.GetString(1580691576)) || (obj.Attributes[StringDecoder2.GetString(1580691507)] as DefaultedValueSource).Value.Equals(StringDecoder2.GetString(1580691466)) || (obj.Attributes[StringDecoder2.GetString(1580691507)] as DefaultedValueSource).Value.Equals(StringDecoder2.GetString(1580691475)) || (obj.Attributes[StringDecoder2.GetString(1580691507)] as DefaultedValueSource).Value.Equals(StringDecoder2.GetString(1580718132)) || (obj.Attributes[StringDecoder2.GetString(1580691507)] as DefaultedValueSource).Value.Equals(StringDecoder2.GetString(1580691494)))) {
			lparams.isPlain = false;
		}
		// Presence alone clears isPlain. Two exact values then set one script flag and clear the
		// other, so the two stay mutually exclusive. Any other value leaves both unchanged.
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580671911))) {
			lparams.isPlain = false;
			if ((obj.Attributes[StringDecoder2.GetString(1580671911)] as PercentageField).Value.Equals(StringDecoder2.GetString(1580666362))) {
				lparams.isSuperscript = true;
				lparams.isSubscript = false;
			}
			if ((obj.Attributes[StringDecoder2.GetString(1580671911)] as PercentageField).Value.Equals(StringDecoder2.GetString(1580666349))) {
				lparams.isSubscript = true;
				lparams.isSuperscript = false;
			}
		}
		// Size, mapped font, percentage and family are copied as plain text, with no check on
		// their values.
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580726158))) {
			lparams.fontSize = (obj.Attributes[StringDecoder2.GetString(1580726158)] as FormulaField2).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724533))) {
			lparams.mappedFont = (obj.Attributes[StringDecoder2.GetString(1580724533)] as FontNameMapper).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724734))) {
			lparams.percentage = (obj.Attributes[StringDecoder2.GetString(1580724734)] as PercentageCell).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580726268))) {
			lparams.fontFamily = (obj.Attributes[StringDecoder2.GetString(1580726268)] as FontFamilyMatcher).Text;
		}
		// Strikeout and highlight are set only for one exact value of their attribute. Other
		// values leave the flags as they were.
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580726202)) && (obj.Attributes[StringDecoder2.GetString(1580726202)] as PatternFilter).Value.Equals(StringDecoder2.GetString(1580697670))) {
			lparams.isStrikeout = true;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580726185))) {
			lparams.normalizedValue = (obj.Attributes[StringDecoder2.GetString(1580726185)] as ValueNormalizingField).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580671993))) {
			lparams.textTransform = (obj.Attributes[StringDecoder2.GetString(1580671993)] as ValueEntry).Text;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580726174)) && (obj.Attributes[StringDecoder2.GetString(1580726174)] as ValueResolver3).Value.Equals(StringDecoder2.GetString(1580697696))) {
			lparams.isHighlighted = true;
		}
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580691674))) {
			lparams.decimalText = (obj.Attributes[StringDecoder2.GetString(1580691674)] as DecimalText).Text;
		}
		return lparams;
	}

	/// <summary>
	/// Applies border attributes to the four sides of borders, skipping any side that is null. For
	/// each property group (color, margins with suffix, prefix), a shorthand that applies to all
	/// sides is handled first and per-side attributes after, so a per-side value overrides the
	/// shorthand for its side. Only the side objects' fields are changed here.
	/// </summary>
	private static void ReadBorders(ref StyleColorSet borders, ReportElement obj) {
		// The shorthand color goes to every non-null side, reading the same attribute once per
		// side.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725414))) {
			if (borders.BorderRight != null) {
				borders.BorderRight.Color = (obj.Attributes[StringDecoder2.GetString(1580725414)] as ListRuleKey).Text;
			}
			if (borders.BorderTop != null) {
				borders.BorderTop.Color = (obj.Attributes[StringDecoder2.GetString(1580725414)] as ListRuleKey).Text;
			}
			if (borders.BorderBottom != null) {
				borders.BorderBottom.Color = (obj.Attributes[StringDecoder2.GetString(1580725414)] as ListRuleKey).Text;
			}
			if (borders.BorderLeft != null) {
				borders.BorderLeft.Color = (obj.Attributes[StringDecoder2.GetString(1580725414)] as ListRuleKey).Text;
			}
		}
		// Per-side colors. Each side has two attributes that set it (right at the first and third
		// checks, top at the second and last, and so on). When both of a pair exist, the later one
		// in this order wins.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580691683)) && borders.BorderRight != null) {
			borders.BorderRight.Color = (obj.Attributes[StringDecoder2.GetString(1580691683)] as TitledResource).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580691594)) && borders.BorderTop != null) {
			borders.BorderTop.Color = (obj.Attributes[StringDecoder2.GetString(1580691594)] as NamedEntry).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580691628)) && borders.BorderRight != null) {
			borders.BorderRight.Color = (obj.Attributes[StringDecoder2.GetString(1580691628)] as DefaultNameProvider3).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580691638)) && borders.BorderLeft != null) {
			borders.BorderLeft.Color = (obj.Attributes[StringDecoder2.GetString(1580691638)] as NamedTypeInfo).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692319)) && borders.BorderBottom != null) {
			borders.BorderBottom.Color = (obj.Attributes[StringDecoder2.GetString(1580692319)] as FallbackFontName).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692327)) && borders.BorderLeft != null) {
			borders.BorderLeft.Color = (obj.Attributes[StringDecoder2.GetString(1580692327)] as DisplayNameSource).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692238)) && borders.BorderBottom != null) {
			borders.BorderBottom.Color = (obj.Attributes[StringDecoder2.GetString(1580692238)] as DefaultNameProvider4).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692241)) && borders.BorderTop != null) {
			borders.BorderTop.Color = (obj.Attributes[StringDecoder2.GetString(1580692241)] as TopBorderColor).Text;
		}
		// The margin shorthand sets both scales and the suffix on every side, unless its Value
		// equals one excluded value.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725427)) && (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Value != StringDecoder2.GetString(1580699529)) {
			if (borders.BorderTop != null) {
				borders.BorderTop.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).HorizontalScale;
				borders.BorderTop.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).VerticalScale;
				borders.BorderTop.Suffix = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Text;
			}
			if (borders.BorderRight != null) {
				borders.BorderRight.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).HorizontalScale;
				borders.BorderRight.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).VerticalScale;
				borders.BorderRight.Suffix = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Text;
			}
			if (borders.BorderBottom != null) {
				borders.BorderBottom.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).HorizontalScale;
				borders.BorderBottom.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).VerticalScale;
				borders.BorderBottom.Suffix = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Text;
			}
			if (borders.BorderLeft != null) {
				borders.BorderLeft.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).HorizontalScale;
				borders.BorderLeft.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).VerticalScale;
				borders.BorderLeft.Suffix = (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Text;
			}
		}
		// Unlike the other per-side margin entries, this one sets only the two scales and leaves
		// the right side's Suffix unchanged.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692286)) && borders.BorderRight != null) {
			borders.BorderRight.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692286)] as LabelProvider8).HorizontalScale;
			borders.BorderRight.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692286)] as LabelProvider8).VerticalScale;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692417)) && borders.BorderTop != null) {
			borders.BorderTop.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692417)] as DefaultLabelItem).HorizontalScale;
			borders.BorderTop.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692417)] as DefaultLabelItem).VerticalScale;
			borders.BorderTop.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692417)] as DefaultLabelItem).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692459)) && borders.BorderRight != null) {
			borders.BorderRight.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692459)] as LabelProvider13).HorizontalScale;
			borders.BorderRight.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692459)] as LabelProvider13).VerticalScale;
			borders.BorderRight.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692459)] as LabelProvider13).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692365)) && borders.BorderLeft != null) {
			borders.BorderLeft.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692365)] as DefaultLayer).HorizontalScale;
			borders.BorderLeft.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692365)] as DefaultLayer).VerticalScale;
			borders.BorderLeft.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692365)] as DefaultLayer).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692378)) && borders.BorderBottom != null) {
			borders.BorderBottom.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692378)] as BottomBorderRule).HorizontalScale;
			borders.BorderBottom.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692378)] as BottomBorderRule).VerticalScale;
			borders.BorderBottom.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692378)] as BottomBorderRule).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692386)) && borders.BorderLeft != null) {
			borders.BorderLeft.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692386)] as NamedProvider2).HorizontalScale;
			borders.BorderLeft.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692386)] as NamedProvider2).VerticalScale;
			borders.BorderLeft.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692386)] as NamedProvider2).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692037)) && borders.BorderBottom != null) {
			borders.BorderBottom.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692037)] as DefaultFontStyle).HorizontalScale;
			borders.BorderBottom.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692037)] as DefaultFontStyle).VerticalScale;
			borders.BorderBottom.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692037)] as DefaultFontStyle).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692076)) && borders.BorderTop != null) {
			borders.BorderTop.LeftMargin = (obj.Attributes[StringDecoder2.GetString(1580692076)] as ProviderName).HorizontalScale;
			borders.BorderTop.TopMargin = (obj.Attributes[StringDecoder2.GetString(1580692076)] as ProviderName).VerticalScale;
			borders.BorderTop.Suffix = (obj.Attributes[StringDecoder2.GetString(1580692076)] as ProviderName).Text;
		}
		// Prefix shorthand for all sides, followed by per-side prefixes that override it for their
		// own side.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580726108))) {
			if (borders.BorderRight != null) {
				borders.BorderRight.Prefix = (obj.Attributes[StringDecoder2.GetString(1580726108)] as BoxShorthandHandler).Text;
			}
			if (borders.BorderTop != null) {
				borders.BorderTop.Prefix = (obj.Attributes[StringDecoder2.GetString(1580726108)] as BoxShorthandHandler).Text;
			}
			if (borders.BorderBottom != null) {
				borders.BorderBottom.Prefix = (obj.Attributes[StringDecoder2.GetString(1580726108)] as BoxShorthandHandler).Text;
			}
			if (borders.BorderLeft != null) {
				borders.BorderLeft.Prefix = (obj.Attributes[StringDecoder2.GetString(1580726108)] as BoxShorthandHandler).Text;
			}
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692085)) && borders.BorderRight != null) {
			borders.BorderRight.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692085)] as TypeLabel).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580691996)) && borders.BorderTop != null) {
			borders.BorderTop.Prefix = (obj.Attributes[StringDecoder2.GetString(1580691996)] as DescriptionProvider).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692006)) && borders.BorderRight != null) {
			borders.BorderRight.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692006)] as NamedComponent).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692168)) && borders.BorderLeft != null) {
			borders.BorderLeft.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692168)] as FallbackDisplayName).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692177)) && borders.BorderBottom != null) {
			borders.BorderBottom.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692177)] as BodyTextElement).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692217)) && borders.BorderLeft != null) {
			borders.BorderLeft.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692217)] as UnitNameProvider).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692096)) && borders.BorderBottom != null) {
			borders.BorderBottom.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692096)] as TitleNode).Text;
		}
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580692139)) && borders.BorderTop != null) {
			borders.BorderTop.Prefix = (obj.Attributes[StringDecoder2.GetString(1580692139)] as LabelProvider3).Text;
		}
		// Runs last so that one exact Text of the margin shorthand clears every side's Prefix,
		// overriding both the prefix shorthand and the per-side prefixes above.
		if (obj.Attributes.Contains(StringDecoder2.GetString(1580725427)) && (obj.Attributes[StringDecoder2.GetString(1580725427)] as PathNodeBuilder).Text.Equals(StringDecoder2.GetString(1580664456))) {
			if (borders.BorderTop != null) {
				borders.BorderTop.Prefix = string.Empty;
			}
			if (borders.BorderRight != null) {
				borders.BorderRight.Prefix = string.Empty;
			}
			if (borders.BorderBottom != null) {
				borders.BorderBottom.Prefix = string.Empty;
			}
			if (borders.BorderLeft != null) {
				borders.BorderLeft.Prefix = string.Empty;
			}
		}
	}

	/// <summary>
	/// Joins every style fragment of obj in a fixed order: borders, spacing, title, alignment,
	/// value, font, value format. Each builder returns empty for absent attributes, so an element
	/// with no style attributes yields an empty string. Callers use the empty result to choose a
	/// plain opening.
	/// </summary>
	private static string BuildStyle(ReportElement obj) {
		string text = string.Empty;
		return text + ReportBuilder4.BuildBorderStyle(obj) + ReportBuilder4.BuildSpacingStyle(obj) + ReportBuilder4.BuildTitleStyle(obj) + ReportBuilder4.BuildAlignmentStyle(obj) + ReportBuilder4.BuildValueStyle(obj) + ReportBuilder4.BuildFontStyle(obj) + ReportBuilder4.BuildValueFormatStyle(obj);
	}

	/// <summary>
	/// Creates all four sides fresh before ReadBorders, so each side is non-null and every per-side
	/// attribute can take effect. FormatBorders then writes only the non-empty parts.
	/// </summary>
	private static string BuildBorderStyle(ReportElement obj) {
		StyleColorSet borders = new StyleColorSet();
		borders.BorderTop = new LabelStyle();
		borders.BorderRight = new LabelStyle();
		borders.BorderBottom = new LabelStyle();
		borders.BorderLeft = new LabelStyle();
		// borders is passed by ref, but ReadBorders only changes the sides' fields, so the set
		// built here is the one that gets formatted.
		ReportBuilder4.ReadBorders(ref borders, obj);
		return ReportBuilder4.FormatBorders(borders);
	}

	/// <summary>
	/// Style for the generic block wrapper in RenderNode. Spacing and borders are always included,
	/// alignment only when its attribute exists, and title only when any key contains a given text.
	/// A font-file fragment is added for every element kind except one. Unlike BuildStyle, it has
	/// no value, font or value-format fragments.
	/// </summary>
	private static string BuildBlockStyle(ReportBuilder4.RenderContext logger, ReportElement obj, int lev) {
		string text = string.Empty;
		text += ReportBuilder4.BuildSpacingStyle(obj);
		text += ReportBuilder4.BuildBorderStyle(obj);
		if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580663381))) {
			text += ReportBuilder4.BuildAlignmentStyle(obj);
		}
		// Matches keys by substring, so any key that merely contains the text adds the title
		// fragments.
		if (ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580725941))) {
			text += ReportBuilder4.BuildTitleStyle(obj);
		}
		// The font-file fragment uses the same prefix that BuildFontStyle uses for this attribute.
		if (!obj.ElementName().Equals(StringDecoder2.GetString(1580671076)) && obj.Attributes.Contains(StringDecoder2.GetString(1580725482))) {
			text = text + StringDecoder2.GetString(1580692763) + (obj.Attributes[StringDecoder2.GetString(1580725482)] as FontFileSource).Text;
		}
		return text;
	}

	/// <summary>
	/// For each side, in the order top, right, bottom, left, adds a prefixed fragment for each
	/// non-empty Color, Prefix and Suffix, with prefixes that differ by side and part. A null side
	/// is skipped entirely. Sides that are present need non-null strings, because Length is read on
	/// each.
	/// </summary>
	private static string FormatBorders(StyleColorSet borders) {
		string text = string.Empty;
		if (borders.BorderTop != null) {
			if (borders.BorderTop.Color.Length > 0) {
				text = text + StringDecoder2.GetString(1580695021) + borders.BorderTop.Color;
			}
			if (borders.BorderTop.Prefix.Length > 0) {
				text = text + StringDecoder2.GetString(1580695028) + borders.BorderTop.Prefix;
			}
			if (borders.BorderTop.Suffix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694943) + borders.BorderTop.Suffix;
			}
		}
		if (borders.BorderRight != null) {
			if (borders.BorderRight.Color.Length > 0) {
				text = text + StringDecoder2.GetString(1580694950) + borders.BorderRight.Color;
			}
			if (borders.BorderRight.Prefix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694602) + borders.BorderRight.Prefix;
			}
			if (borders.BorderRight.Suffix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694638) + borders.BorderRight.Suffix;
			}
		}
		if (borders.BorderBottom != null) {
			if (borders.BorderBottom.Color.Length > 0) {
				text = text + StringDecoder2.GetString(1580694642) + borders.BorderBottom.Color;
			}
			if (borders.BorderBottom.Prefix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694548) + borders.BorderBottom.Prefix;
			}
			if (borders.BorderBottom.Suffix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694590) + borders.BorderBottom.Suffix;
			}
		}
		if (borders.BorderLeft != null) {
			if (borders.BorderLeft.Color.Length > 0) {
				text = text + StringDecoder2.GetString(1580694720) + borders.BorderLeft.Color;
			}
			if (borders.BorderLeft.Prefix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694757) + borders.BorderLeft.Prefix;
			}
			if (borders.BorderLeft.Suffix.Length > 0) {
				text = text + StringDecoder2.GetString(1580694670) + borders.BorderLeft.Suffix;
			}
		}
		return text;
	}

	/// <summary>
	/// Renders one element and, through RenderChildren, its subtree. RenderChildren calls back into
	/// this method for each child, so the two together form the recursive walk. Branches are tested
	/// in order by element name and attributes, and the first match returns. Kinds that match none
	/// fall to the final branch, which renders text for a few kinds and then the children. Any
	/// exception is logged and the text built so far is returned.
	/// </summary>
	private string RenderNode(ReportElement obj, ReportBuilder4.RenderContext logger, int lev) {
		string text = string.Empty;
		try {
			// Only the local copy is raised. Children get the new level, while the caller's
			// siblings keep theirs. Starting from 0 in Render, top-level children render at level
			// 1.
			lev = lev + 1;
			this.nodeCount += 1L;
			// When one attribute has an exact value, every attribute whose key contains a certain
			// text is replaced by a newly created, initialized handler under the same key. If none
			// matched, handlers are added under two fixed keys. This changes obj's attributes in
			// place, so the style builders later see the new handlers.
			if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724613)) && (obj.Attributes[StringDecoder2.GetString(1580724613)] as ScriptResolver).Value.Equals(StringDecoder2.GetString(1580664456))) {
				BindingFactory factory = new BindingFactory();
				// Keys are collected first and replaced in a second loop, because removing or
				// adding Hashtable entries while enumerating it makes the enumerator throw.
				System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
				System.Collections.IDictionaryEnumerator enumerator = obj.Attributes.GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						object entry = enumerator.Current;
						System.Collections.DictionaryEntry dictionaryEntry = (System.Collections.DictionaryEntry)entry;
						if (!TextUtil.ContainsText(dictionaryEntry.Key as string, StringDecoder2.GetString(1580696711))) {
							continue;
						}
						arrayList.Add(dictionaryEntry.Key);
					}
				}
				finally {
					System.IDisposable disposable = enumerator as System.IDisposable;
					if (disposable != null) {
						disposable.Dispose();
					}
				}
				System.Collections.IEnumerator keyEnumerator = arrayList.GetEnumerator();
				try {
					while (keyEnumerator.MoveNext()) {
						object current = keyEnumerator.Current;
						string key = (string)current;
						obj.Attributes.Remove(key);
						// The handler is created with the key, a fixed second argument and the
						// owning element, and must be initialized before it is stored.
						ModelBase handler = factory.CreateHandler(key, StringDecoder2.GetString(1580718173), obj);
						handler.Initialize();
						obj.Attributes.Add(key, handler);
					}
				}
				finally {
					System.IDisposable disposable = keyEnumerator as System.IDisposable;
					if (disposable != null) {
						disposable.Dispose();
					}
				}
				// The first default key cannot already exist here, because any key containing the
				// search text was collected above. Hashtable.Add throws on an existing key, which
				// would end in the catch.
				if (arrayList.Count == 0) {
					ModelBase defaultHandler = null;
					defaultHandler = factory.CreateHandler(StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580718173), obj);
					defaultHandler.Initialize();
					obj.Attributes.Add(StringDecoder2.GetString(1580696711), defaultHandler);
					defaultHandler = factory.CreateHandler(StringDecoder2.GetString(1580725482), StringDecoder2.GetString(1580718173), obj);
					defaultHandler.Initialize();
					obj.Attributes.Add(StringDecoder2.GetString(1580725482), defaultHandler);
				}
			}
			// An element of this kind with this property is skipped entirely: no output and no
			// descent into its children.
			if (obj.ElementName().Equals(StringDecoder2.GetString(1580716182)) && obj.Properties[StringDecoder2.GetString(1580716745)] != null) {
				return text;
			}
			// Follows a chain of name lookups. The binding source names a root, the binding name
			// picks a node under it, that node's ancestor has a style child giving a style name,
			// and the style name is finally looked up inside the section the element names. Only
			// when every step succeeds are the children rendered in a new context. If any lookup
			// fails, the element falls through to the branches below.
			if (obj.ElementName().Equals(StringDecoder2.GetString(1580719499))) {
				string sectionName = string.Empty;
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580716958))) {
					sectionName = (obj.Attributes[StringDecoder2.GetString(1580716958)] as NamedConfiguration).Value;
				}
				string bindingName = string.Empty;
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580716745))) {
					bindingName = (obj.Attributes[StringDecoder2.GetString(1580716745)] as NamedBinding6).Value;
				}
				string bindingSource = string.Empty;
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580694675))) {
					bindingSource = (obj.Attributes[StringDecoder2.GetString(1580694675)] as DeferredBinding).Value;
				}
				// Each name defaults to empty when its attribute is missing, so the lookup then
				// searches for an empty value.
				ReportElement bindingRoot = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580694714), StringDecoder2.GetString(1580695371), bindingSource);
				if (bindingRoot != null) {
					ReportElement binding = MarkupLoader.FindNodeByAttribute(bindingRoot, StringDecoder2.GetString(1580695383), StringDecoder2.GetString(1580695417), bindingName);
					if (binding != null) {
						ReportElement ancestor = MarkupLoader.FindAncestor(binding, StringDecoder2.GetString(1580695299));
						if (ancestor != null) {
							string styleName = string.Empty;
							MarkupLoader.FindChildOfType(ancestor, StringDecoder2.GetString(1580695337), out ReportElement styleNode);
							if (styleNode != null) {
								styleName = (styleNode.Attributes[StringDecoder2.GetString(1580695501)] as PassThroughValueSource).Value;
								ReportElement section = MarkupLoader.FindNodeByAttribute(obj.Context.RootNode, StringDecoder2.GetString(1580716155), StringDecoder2.GetString(1580716034), sectionName);
								if (section != null) {
									ReportElement target = MarkupLoader.FindNodeByAttribute(section, StringDecoder2.GetString(1580716094), StringDecoder2.GetString(1580716244), styleName);
									if (target != null) {
										ReportBuilder4.RenderContext bindingContext = new ReportBuilder4.RenderContext();
										bindingContext.sharedState = logger.sharedState;
										bindingContext.parentContext = logger;
										System.Drawing.Rectangle rectangle = default(System.Drawing.Rectangle);
										target.Attributes.ContainsKey(StringDecoder2.GetString(1580725964));
										if (target.Attributes.ContainsKey(StringDecoder2.GetString(1580725982))) {
											target.Attributes.ContainsKey(StringDecoder2.GetString(1580725964));
										}
										target.Attributes.ContainsKey(StringDecoder2.GetString(1580725995));
										if (target.Attributes.ContainsKey(StringDecoder2.GetString(1580725995))) {
											target.Attributes.ContainsKey(StringDecoder2.GetString(1580725792));
										}
										// An empty default Rectangle is stored under the next
										// integer key, so each binding that resolves fully adds
										// one entry to regions.
										this.regions.Add(this.regions.Count, rectangle);
										bindingContext.pendingSection = null;
										// Renders obj's own children, not the resolved target's.
										// The target only gates this branch.
										text += this.RenderChildren(obj, bindingContext, lev);
										return text;
									}
								}
							}
						}
					}
				}
			}
			// Grouping element. Its children render in a child context that shares sharedState and
			// links back to the parent, with no wrapper or style of its own.
			if (obj.ElementName().Equals(StringDecoder2.GetString(1580695505))) {
				ReportBuilder4.RenderContext groupContext = new ReportBuilder4.RenderContext();
				groupContext.sharedState = logger.sharedState;
				groupContext.parentContext = logger;
				groupContext.pendingSection = null;
				text += this.RenderChildren(obj, groupContext, lev);
				return text;
			}
			// This kind with an alignment attribute gets a styled wrapper around its children.
			if (obj.ElementName().Equals(StringDecoder2.GetString(1580672117)) && obj.Attributes.ContainsKey(StringDecoder2.GetString(1580663381))) {
				string alignedStyle = ReportBuilder4.BuildStyle(obj);
				ReportBuilder4.RenderContext alignedContext = new ReportBuilder4.RenderContext();
				alignedContext.sharedState = logger.sharedState;
				alignedContext.parentContext = logger;
				// StartSession runs on the parent context, not the new one, and only starts a
				// session when the element's text still has content after four fixed substrings
				// are removed.
				ReportBuilder4.StartSession(logger, obj);
				alignedContext.pendingSection = null;
				// The wrapper's opening and closing are each put on a new line at the current
				// indentation.
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695430) + alignedStyle + StringDecoder2.GetString(1580708027);
				text += this.RenderChildren(obj, alignedContext, lev);
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
				return text;
			}
			// && binds tighter than ||. The branch is taken either for this kind with the first
			// attribute at one exact value, or for any element whose second attribute has that
			// same value.
			if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580691137)) && obj.ElementName().Equals(StringDecoder2.GetString(1580672117)) && (obj.Attributes[StringDecoder2.GetString(1580691137)] as NamedValueOption).Value.Equals(StringDecoder2.GetString(1580698659)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580724516)) && (obj.Attributes[StringDecoder2.GetString(1580724516)] as ScriptPathResolver).Value.Equals(StringDecoder2.GetString(1580698659))) {
				string blockStyle = StringDecoder2.GetString(1580695462);
				blockStyle += ReportBuilder4.BuildStyle(obj);
				ReportBuilder4.RenderContext blockContext = new ReportBuilder4.RenderContext();
				blockContext.sharedState = logger.sharedState;
				blockContext.parentContext = logger;
				ReportElement parent = null;
				MarkupLoader.FindParentOfType(obj, StringDecoder2.GetString(1580716182), out parent);
				// Up to four extra fragments are added to the block style, one for each attribute
				// present.
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725851))) {
					blockStyle = blockStyle + StringDecoder2.GetString(1580695113) + (obj.Attributes[StringDecoder2.GetString(1580725851)] as DisplayNamed2).Text;
				}
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580719903))) {
					blockStyle = blockStyle + StringDecoder2.GetString(1580695132) + (obj.Attributes[StringDecoder2.GetString(1580719903)] as DefaultNameProvider).Text;
				}
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580719880))) {
					blockStyle = blockStyle + StringDecoder2.GetString(1580695122) + (obj.Attributes[StringDecoder2.GetString(1580719880)] as NamedLabelSource).Text;
				}
				if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580697898))) {
					blockStyle = blockStyle + StringDecoder2.GetString(1580695139) + (obj.Attributes[StringDecoder2.GetString(1580697898)] as LabelOverride).Text;
				}
				blockContext.pendingSection = null;
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695430) + blockStyle + StringDecoder2.GetString(1580708027);
				// The element's own text is rendered before its children, both inside the same
				// wrapper and with the same new context.
				text += this.RenderText(obj, false, blockContext, lev);
				text += this.RenderChildren(obj, blockContext, lev);
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
				return text;
			}
			else {
				// Cell-like element. Its caption children are rendered separately by
				// RenderCaption, and contentType decides where the caption goes. With the default
				// contentType, the caption goes before the wrapper. Another value wraps it in
				// fixed strings before, a third wraps it after, a fourth places it plainly after,
				// and a value matching none leaves the caption out.
				if (obj.ElementName().Equals(StringDecoder2.GetString(1580695159))) {
					string cellStyle = StringDecoder2.GetString(1580695071);
					cellStyle += ReportBuilder4.BuildStyle(obj);
					ReportBuilder4.RenderContext cellContext = new ReportBuilder4.RenderContext();
					cellContext.sharedState = logger.sharedState;
					cellContext.parentContext = logger;
					// The caption is rendered with the parent context, not cellContext, and before
					// the body.
					string caption = this.RenderCaption(obj, logger, lev);
					if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580695103))) {
						// Only this attribute can change cellContext.contentType. Otherwise the
						// default from RenderContext applies.
						cellContext.contentType = (obj.Attributes[StringDecoder2.GetString(1580695103)] as ContentTypeResolver).Value;
					}
					// The body is rendered before any output is assembled. The caption's own
					// elements produce nothing in this pass, because the caption branch below
					// returns empty.
					string body = this.RenderChildren(obj, cellContext, lev);
					// One value leaves its leading part open here and closes it after the wrapper,
					// so the caption and wrapper sit inside one enclosing pair.
					if (cellContext.contentType == StringDecoder2.GetString(1580725851)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695240) + caption + StringDecoder2.GetString(1580695280);
					}
					if (cellContext.contentType == StringDecoder2.GetString(1580719903)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695240);
					}
					if (cellContext.contentType == StringDecoder2.GetString(1580697898)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + caption;
					}
					// The wrapper uses a styled opening only when the cell style is non-empty.
					text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695168);
					if (cellStyle.Length > 0) {
						text = text + StringDecoder2.GetString(1580690304) + cellStyle + StringDecoder2.GetString(1580708027);
					}
					else {
						text += StringDecoder2.GetString(1580706472);
					}
					text += body;
					text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
					if (cellContext.contentType == StringDecoder2.GetString(1580725851)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695189);
					}
					if (cellContext.contentType == StringDecoder2.GetString(1580719903)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695280) + caption + StringDecoder2.GetString(1580695189);
					}
					if (cellContext.contentType == StringDecoder2.GetString(1580719880)) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + caption;
					}
					return text;
				}
				// Caption elements produce nothing where they appear. RenderCaption renders them
				// for the enclosing cell instead.
				if (obj.ElementName().Equals(StringDecoder2.GetString(1580695228))) {
					return text;
				}
				// Generic block condition. Either this kind has any of many style-related
				// attributes (some matched by key substring, others by exact key), or the element
				// is one of three other kinds, the last only when its parent is not of one
				// particular kind.
				if ((ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580693832)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580725805)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580725482)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580725941)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580674951)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580674644)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580693236)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580693126)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580697898)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725851)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580719903)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580719880)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580695525)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580716886)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693855)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725828)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580693881)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693772)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693784)) || obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693799))) && obj.ElementName().Equals(StringDecoder2.GetString(1580696413)) || (obj.ElementName().Equals(StringDecoder2.GetString(1580672003)) || obj.ElementName().Equals(StringDecoder2.GetString(1580672117)) || (obj.ElementName().Equals(StringDecoder2.GetString(1580671076)) && !obj.GetContext().ElementName().Equals(StringDecoder2.GetString(1580698015))))) {
					ReportBuilder4.RenderContext emptyContext = null;
					// Of the kinds admitted above, two are excluded here and fall through to their
					// own branches below. The rest get a block wrapper from BuildBlockStyle, and a
					// plain opening when that style is empty.
					if (!obj.ElementName().Equals(StringDecoder2.GetString(1580671076)) && !obj.ElementName().Equals(StringDecoder2.GetString(1580672003)) && !obj.ElementName().Equals(StringDecoder2.GetString(1580671076))) {
						string styledBlock = ReportBuilder4.BuildBlockStyle(logger, obj, lev);
						if (styledBlock.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695430) + styledBlock + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693966);
						}
						// The text and children render with a null context, so branches below that
						// need a context receive null. The table branch checks for null for this
						// reason.
						text += this.RenderText(obj, false, emptyContext, lev);
						text += this.RenderChildren(obj, emptyContext, lev);
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
						return text;
					}
				}
				// RenderImage returns nothing, so this element adds no text of its own here and
				// continues through the checks below.
				if (obj.ElementName().Equals(StringDecoder2.GetString(1580671076))) {
					ReportBuilder4.RenderImage(obj, logger, false);
				}
				// Table. Each table clears the instance-wide pendingItems and completedItems lists
				// and gets a new syncToken. Its style is built before the rows are rendered.
				if (obj.ElementName().Equals(StringDecoder2.GetString(1580672003))) {
					object syncToken = new object();
					ReportBuilder4.RenderContext tableContext = new ReportBuilder4.RenderContext();
					// This null check lets a table render under the null context passed by the
					// generic block branch. In that case the new context has no sharedState.
					if (logger != null) {
						tableContext.sharedState = logger.sharedState;
					}
					tableContext.parentContext = logger;
					this.pendingItems.Clear();
					this.completedItems.Clear();
					tableContext.syncToken = syncToken;
					string tableStyle = ReportBuilder4.BuildStyle(obj);
					string rows = this.RenderChildren(obj, tableContext, lev);
					// A table whose rows render to nothing produces no wrapper at all.
					if (rows.Length > 0) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693954);
						if (tableStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580690304) + tableStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text += StringDecoder2.GetString(1580706472);
						}
						text += rows;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693969);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580672018))) {
					string listStyle = ReportBuilder4.BuildStyle(obj);
					string items = this.RenderChildren(obj, logger, lev);
					if (items.Length > 0) {
						if (listStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693990) + listStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580694000);
						}
						text += items;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693893);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580719023))) {
					logger.pendingSection = null;
					string rowStyle = ReportBuilder4.BuildStyle(obj);
					// When the style text does not contain a certain key text, a fixed fragment is
					// added. A row's style therefore always has either its own value for that key
					// or this default.
					if (rowStyle.IndexOf(StringDecoder2.GetString(1580724734)) == -1) {
						rowStyle += StringDecoder2.GetString(1580693913);
					}
					string cells = this.RenderChildren(obj, logger, lev);
					if (cells.Length > 0) {
						if (rowStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693923) + rowStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693581);
						}
						text += cells;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693574);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580672034))) {
					logger.pendingSection = null;
					string entryStyle = ReportBuilder4.BuildStyle(obj);
					string entries = this.RenderChildren(obj, logger, lev);
					if (entries.Length > 0) {
						if (entryStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693923) + entryStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693581);
						}
						text += entries;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693574);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580663181))) {
					ReportBuilder4.RenderContext gridContext = new ReportBuilder4.RenderContext();
					gridContext.parentContext = logger;
					string gridStyle = StringDecoder2.GetString(1580695071);
					gridStyle += ReportBuilder4.BuildStyle(obj);
					string gridBody = this.RenderChildren(obj, gridContext, lev);
					if (gridBody.Length > 0) {
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693954);
						if (gridStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580690304) + gridStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text += StringDecoder2.GetString(1580706472);
						}
						text += gridBody;
						// Because the header produces nothing where it appears, its content ends
						// up after the grid body.
						if (gridContext.parentBlock != null) {
							text += this.RenderChildren(gridContext.parentBlock, gridContext, lev);
						}
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693969);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580693594))) {
					logger.parentBlock = (obj as HeaderInfo);
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580666196)) || obj.ElementName().Equals(StringDecoder2.GetString(1580663186))) {
					string listStyle2 = string.Empty;
					bool hasItems = false;
					System.Collections.IEnumerator childEnumerator = obj.Children.GetEnumerator();
					try {
						while (childEnumerator.MoveNext()) {
							if ((childEnumerator.Current as ReportElement).ElementName().Equals(StringDecoder2.GetString(1580663370))) {
								hasItems = true;
								break;
							}
						}
					}
					finally {
						System.IDisposable disposable = childEnumerator as System.IDisposable;
						if (disposable != null) {
							disposable.Dispose();
						}
					}
					// ownerNode is set on the shared context and is not cleared afterwards, so
					// later siblings rendered with the same context also see it.
					logger.ownerNode = obj;
					if (obj.Children.Count > 0 & hasItems) {
						logger.listIndex = 0;
						listStyle2 += ReportBuilder4.BuildStyle(obj);
					}
					// Children render with the same context, so items update its listIndex
					// directly.
					string listItems = this.RenderChildren(obj, logger, lev);
					if (listItems.Length > 0) {
						if (listStyle2.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693990) + listStyle2 + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580694000);
						}
						text += listItems;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693893);
					}
					return text;
				}
				else if (obj.ElementName().Equals(StringDecoder2.GetString(1580663370))) {
					bool closeBefore = false;
					bool closeAfter = false;
					string itemStyle = string.Empty;
					itemStyle += ReportBuilder4.BuildStyle(obj);
					if (logger.ownerNode != null) {
						// Example: items A, B, C, where C has the start flag. listIndex goes to 1
						// and then 2. C sees 2 > 0, resets it to 0, and gets a close and reopen
						// before it. The increment below then sets listIndex to 1.
						if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693607)) && (obj.Attributes[StringDecoder2.GetString(1580693607)] as WildcardRule).Value.Equals(StringDecoder2.GetString(1580669102)) && logger.listIndex > 0) {
							logger.listIndex = 0;
							closeBefore = true;
						}
						logger.pendingSection = null;
						logger.listIndex++;
						// With the end flag, listIndex is reset after the increment, so the next
						// item starts counting from 1 and will not trigger closeBefore.
						if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580693622)) && (obj.Attributes[StringDecoder2.GetString(1580693622)] as AttributeValue).Value.Equals(StringDecoder2.GetString(1580669102))) {
							logger.listIndex = 0;
							closeAfter = true;
						}
						if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580725828))) {
							// Uses Value here, while BuildValueStyle, already run through
							// BuildStyle, adds the same attribute's Text. Both fragments end up in
							// itemStyle.
							itemStyle = itemStyle + StringDecoder2.GetString(1580692838) + (obj.Attributes[StringDecoder2.GetString(1580725828)] as ComputedValueField).Value;
						}
						// Three exact values each add a different fixed fragment. Other values add
						// nothing.
						if (obj.Attributes.ContainsKey(StringDecoder2.GetString(1580716886))) {
							if ((obj.Attributes[StringDecoder2.GetString(1580716886)] as FontNameResolver).Value.Equals(StringDecoder2.GetString(1580674625))) {
								itemStyle += StringDecoder2.GetString(1580693913);
							}
							if ((obj.Attributes[StringDecoder2.GetString(1580716886)] as FontNameResolver).Value.Equals(StringDecoder2.GetString(1580718322))) {
								itemStyle += StringDecoder2.GetString(1580693511);
							}
							if ((obj.Attributes[StringDecoder2.GetString(1580716886)] as FontNameResolver).Value.Equals(StringDecoder2.GetString(1580716898))) {
								itemStyle += StringDecoder2.GetString(1580693546);
							}
						}
						ReportElement listNode = null;
						MarkupLoader.FindParentOfType(obj, StringDecoder2.GetString(1580666196), out listNode);
						// Children are rendered before the item's opening is written, but their
						// text is placed inside it.
						string itemBody = this.RenderChildren(obj, logger, lev);
						if (closeBefore) {
							// The close and reopen are written one level out (lev - 1), matching
							// the enclosing list's indentation.
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev - 1) + StringDecoder2.GetString(1580693893);
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev - 1) + StringDecoder2.GetString(1580694000);
						}
						if (itemStyle.Length > 0) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693923) + itemStyle + StringDecoder2.GetString(1580708027);
						}
						else {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693581);
						}
						text += itemBody;
						text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693574);
						if (closeAfter) {
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev - 1) + StringDecoder2.GetString(1580693893);
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev - 1) + StringDecoder2.GetString(1580694000);
						}
						return text;
					}
					else {
						// Outside a list, an item produces nothing and its children are not
						// rendered.
						return text;
					}
				}
				else {
					// Final branch for remaining kinds. This kind renders its text unless its
					// parent is of one particular kind.
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580693705)) && !obj.context.ElementName().Equals(StringDecoder2.GetString(1580693716))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					// Paragraph. It gets a wrapper only when its children produce output, and
					// returns before the RenderChildren call at the end, so the children are not
					// rendered twice.
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580696413))) {
						string paragraphStyle = ReportBuilder4.BuildStyle(obj);
						string paragraphBody = this.RenderChildren(obj, logger, lev);
						if (paragraphBody.Length > 0) {
							if (paragraphStyle.Length > 0) {
								text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695430) + paragraphStyle + StringDecoder2.GetString(1580708027);
							}
							else {
								text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693966);
							}
							text += paragraphBody;
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
						}
						return text;
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580717654))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580693739))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580698015))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580693753))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					// A run-like element is wrapped with its full style only when its text is
					// non-empty. Its children are still rendered by the call at the end.
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580672117))) {
						string runText = this.RenderText(obj, false, logger, lev);
						if (runText.Length > 0) {
							string runStyle = ReportBuilder4.BuildStyle(obj);
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695430) + runStyle + StringDecoder2.GetString(1580708027);
							text += runText;
							text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
						}
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580719473))) {
						text += this.RenderText(obj, false, logger, lev);
					}
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580671572))) {
						// Tag is overwritten with a fixed string before rendering, so RenderText
						// outputs that string instead of the element's own text. The change to the
						// element remains after rendering.
						obj.Tag = StringDecoder2.GetString(1580693641);
						text += this.RenderText(obj, false, logger, lev);
					}
					// Tag is rebuilt from a fixed prefix, the handler's value and a fixed suffix,
					// and then rendered as text.
					if (obj.ElementName().Equals(StringDecoder2.GetString(1580671607)) && obj.Attributes.ContainsKey(StringDecoder2.GetString(1580671512))) {
						string handlerValue = (obj.Attributes[StringDecoder2.GetString(1580671512)] as NamedValueHandler).Value;
						obj.Tag = StringDecoder2.GetString(1580693632) + handlerValue + StringDecoder2.GetString(1580704161);
						text += this.RenderText(obj, false, logger, lev);
					}
					// Every element that reaches this point renders its children after any text of
					// its own.
					text += this.RenderChildren(obj, logger, lev);
					return text;
				}
			}
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
		return text;
	}

	/// <summary>
	/// Renders each child of n through RenderNode and joins the results. Any result that does not
	/// begin with a certain string gets a generic block opening and closing. num tracks the child's
	/// index alongside the enumerator. Blank text children are skipped for most parents, and after
	/// each rendered child its next and previous siblings decide whether a session starts on the
	/// context. Exceptions are logged and the text gathered so far is returned.
	/// </summary>
	private string RenderChildren(ReportElement n, ReportBuilder4.RenderContext logger, int lev) {
		string text = string.Empty;
		try {
			// Runs before the children are read.
			MarkupLoader.ExtractPlainText(n);
			if (n.Children.Count > 0) {
				int num = 0;
				// These three strings are name lists. A name matches when the list contains it
				// wrapped in the same delimiter on both sides, so a name cannot match as part of a
				// longer one.
				string skipParents = StringDecoder2.GetString(1580693651);
				string textParents = StringDecoder2.GetString(1580693694);
				string value = StringDecoder2.GetString(1580694359);
				System.Collections.IEnumerator enumerator = n.Children.GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						object current = enumerator.Current;
						ReportElement child = (ReportElement)current;
						ReportElement next = null;
						ReportElement previous = null;
						// A text child whose Tag is empty or whitespace is skipped, unless n's
						// name is in the first list. A skipped child still advances num, so num
						// keeps pointing at the current child.
						if (!TextUtil.ContainsText(skipParents, StringDecoder2.GetString(1580709144) + n.ElementName() + StringDecoder2.GetString(1580709144)) && (n.Children[num] as ReportElement).ElementName().Equals(StringDecoder2.GetString(1580693705)) && string.IsNullOrEmpty(child.Tag.Trim())) {
							num++;
						}
						else {
							// Each child gets the same context and level, so any change a child
							// makes to the context is visible to its later siblings.
							string rendered = this.RenderNode(child, logger, lev);
							if (rendered.Length > 0) {
								string trimmed = rendered.TrimStart();
								// Compared after leading whitespace is trimmed. Results that
								// already start with the string are added as they are, and the
								// rest are wrapped.
								if (!trimmed.StartsWith(StringDecoder2.GetString(1580706448))) {
									text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580693966);
								}
								text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + rendered;
								if (!trimmed.StartsWith(StringDecoder2.GetString(1580706448))) {
									text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(lev) + StringDecoder2.GetString(1580695443);
								}
							}
							// Sibling checks run only when a next child exists (num at most Count
							// - 2). For the last child nothing is checked.
							if (num <= n.Children.Count - 2) {
								next = (n.Children[num + 1] as ReportElement);
								if (num >= 1) {
									previous = (n.Children[num - 1] as ReportElement);
								}
								// A paragraph followed by a text sibling whose Tag is non-empty
								// after markup is removed starts a session.
								if (next.ElementName().Equals(StringDecoder2.GetString(1580693705)) && child.ElementName().Equals(StringDecoder2.GetString(1580696413))) {
									if (!string.IsNullOrEmpty(MarkupLoader.RemoveMarkup(next.Tag))) {
										ReportBuilder4.StartSession(logger);
									}
								}
								else if (!child.ElementName().Equals(StringDecoder2.GetString(1580696413)) || num >= n.Children.Count) {
									// Otherwise, a child whose name is in the third list starts a
									// session when the previous sibling's name is in the second
									// list and its Tag is not blank.
									if (TextUtil.ContainsText(value, StringDecoder2.GetString(1580709144) + child.ElementName() + StringDecoder2.GetString(1580709144)) && previous != null && TextUtil.ContainsText(textParents, StringDecoder2.GetString(1580709144) + previous.ElementName() + StringDecoder2.GetString(1580709144)) && !string.IsNullOrEmpty(previous.Tag.Trim())) {
										ReportBuilder4.StartSession(logger);
									}
								}
							}
							// num must advance exactly once per child on both paths, or
							// n.Children[num] would stop matching the current child.
							num++;
						}
					}
				}
				finally {
					System.IDisposable disposable = enumerator as System.IDisposable;
					if (disposable != null) {
						disposable.Dispose();
					}
				}
			}
			return text;
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
		return text;
	}

	/// <summary>
	/// Starts a session on logger only when obj's extracted text still has content after four fixed
	/// substrings are removed. Text made only of those substrings starts nothing.
	/// </summary>
	private static void StartSession(ReportBuilder4.RenderContext logger, ReportElement obj) {
		try {
			string text = MarkupLoader.ExtractText(obj).Replace(StringDecoder2.GetString(1580706615), string.Empty).Replace(StringDecoder2.GetString(1580706482), string.Empty).Replace(StringDecoder2.GetString(1580706464), string.Empty).Replace(StringDecoder2.GetString(1580709212), string.Empty);
			if (string.IsNullOrEmpty(text)) {
				return;
			}
			ReportBuilder4.StartSession(logger);
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
	}

	/// <summary>
	/// Creates the session object once. Later calls leave an existing one in place, so only the
	/// first call has an effect. A null context throws, and the error is logged.
	/// </summary>
	private static void StartSession(ReportBuilder4.RenderContext select) {
		try {
			if (select.session == null) {
				select.session = new object();
			}
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
	}

	/// <summary>
	/// Rewrites delimited codes in two passes, each limited to 8001 iterations. In the first pass,
	/// a span from a marker to the next terminator, at most 8 characters apart, has its inner code
	/// replaced by StringTable2's entry when one exists, and is rebuilt unchanged otherwise. The
	/// second pass does the same for a second marker. There, an unknown code is parsed as
	/// hexadecimal and rewritten in first-pass form with its decimal value, so "41" becomes "65".
	/// </summary>
	private static string DecodeNumericEntities(string text) {
		try {
			int start = 0;
			int end = 0;
			string code = string.Empty;
			string entity = string.Empty;
			int guard = 0;
			while (text.IndexOf(StringDecoder2.GetString(1580694281), start) > -1) {
				// Rebuilt spans keep their marker, so the while test can stay true. The guard ends
				// the loop after at most 8001 iterations.
				if (guard++ > 8000) {
					break;
				}
				start = text.IndexOf(StringDecoder2.GetString(1580694281), end);
				if (start == -1) {
					break;
				}
				// The terminator search starts from the previous end rather than from start.
				end = text.IndexOf(StringDecoder2.GetString(1580697006), end);
				// Stops when no terminator follows (end is -1, so the difference is negative) or
				// when the terminator sits at or before the marker.
				if (end - start < 1) {
					break;
				}
				// Spans more than 8 apart are left unchanged.
				if (end - start <= 8) {
					// Skips two characters after start and takes end - start - 2 characters. With
					// start 10 and end 15, it reads indices 12 to 14.
					code = text.Substring(start + 2, end - start + 2 - 4);
					if (StringTable2.HasEntry(code)) {
						// Removes the whole span, including the terminator at end, then inserts
						// the replacement at the same position.
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringTable2.Lookup(code));
					}
					else {
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringDecoder2.GetString(1580694281) + code.ToString() + StringDecoder2.GetString(1580697006));
					}
				}
			}
			// State is reset so the second pass scans from the beginning of the text the first
			// pass produced.
			start = 0;
			end = 0;
			code = string.Empty;
			entity = string.Empty;
			guard = 0;
			while (text.IndexOf(StringDecoder2.GetString(1580694272), start) > -1) {
				if (guard++ > 8000) {
					break;
				}
				start = text.IndexOf(StringDecoder2.GetString(1580694272), end);
				if (start == -1) {
					break;
				}
				end = text.IndexOf(StringDecoder2.GetString(1580697006), end);
				if (end - start < 1) {
					break;
				}
				if (end - start <= 8) {
					// Skips three characters after start and takes end - start - 3 characters.
					// With start 10 and end 16, it reads indices 13 to 15.
					code = text.Substring(start + 3, end - start + 3 - 6);
					if (StringTable2.HasEntry(code)) {
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringTable2.Lookup(code));
					}
					else {
						// int.Parse throws on a code that is not hexadecimal. The catch then logs
						// it and returns the text as rewritten so far.
						int value = int.Parse(code, System.Globalization.NumberStyles.HexNumber);
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringDecoder2.GetString(1580694281) + value.ToString() + StringDecoder2.GetString(1580697006));
					}
				}
			}
			return text;
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
			return text;
		}
	}

	/// <summary>
	/// Replaces a span from a marker to the next terminator, at most 12 apart, with StringTable2's
	/// value when the whole span is a known entry. Unknown or longer spans stay as they are. The
	/// guard limits the loop to 8001 iterations.
	/// </summary>
	private static string DecodeNamedEntities(string text) {
		try {
			int start = 0;
			int end = 0;
			string entity = string.Empty;
			int guard = 0;
			while (text.IndexOf(StringDecoder2.GetString(1580707030), start) > -1) {
				if (guard++ > 8000) {
					break;
				}
				start = text.IndexOf(StringDecoder2.GetString(1580707030), start);
				// Here both searches start from start, unlike the numeric pass, which searches
				// from the previous end.
				end = text.IndexOf(StringDecoder2.GetString(1580697006), start);
				if (end - start < 1) {
					break;
				}
				if (end - start <= 12) {
					// The lookup key is the whole span including both ends, unlike the numeric
					// pass. With start 4 and end 9, the key is 6 characters long.
					entity = text.Substring(start, end - start + 1);
					if (StringTable2.HasEntry(entity)) {
						text = text.Remove(start, end - start + 1);
						text = text.Insert(start, StringTable2.Lookup(entity));
					}
				}
			}
			return text;
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
			return text;
		}
	}

	/// <summary>
	/// Turns one text-bearing element into output. It takes the raw text (Tag, or an attribute
	/// value for one kind), applies case and whitespace rules from attributes, writes characters
	/// above U+0100 as numeric codes, decodes codes, handles filler elements and builds the font
	/// style. The content is wrapped in a styled wrapper unless doPara is set. It returns empty for
	/// whitespace-only content and for a skipped paragraph.
	/// </summary>
	private string RenderText(ReportElement o, bool doPara, ReportBuilder4.RenderContext logger, int levee) {
		string text = string.Empty;
		string style = string.Empty;
		try {
			// Skipped case: a paragraph at index 1 whose first sibling's Tag is empty after markup
			// is removed, unless the paragraph has a certain attribute.
			if (o.ElementName().Equals(StringDecoder2.GetString(1580696413)) && o.context.Children.Count >= 2 && o.context.Children.IndexOf(o) == 1 && string.IsNullOrEmpty(MarkupLoader.RemoveMarkup((o.context.Children[0] as ReportElement).Tag)) && !o.Attributes.ContainsKey(StringDecoder2.GetString(1580725491))) {
				string result = string.Empty;
				return result;
			}
			// Inside a row ancestor, doPara is forced off, so the text is emitted instead of only
			// clearing pendingSection.
			if (MarkupLoader.FindAncestor(o, StringDecoder2.GetString(1580719023)) != null) {
				doPara = false;
			}
			string content = o.Tag;
			if (o.ElementName().Equals(StringDecoder2.GetString(1580693753))) {
				// For this kind, the text comes from an attribute value instead of Tag.
				content = ((o as NoOpVisitor4).Attributes[StringDecoder2.GetString(1580693753)] as NamedBinding).Value;
			}
			// collectedText receives the content before any case or whitespace change.
			this.collectedText += content;
			// Three exact values select title case, upper case or lower case. ToUpper and ToLower
			// use the current culture, which Render has switched.
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580671993))) {
				if ((o.Attributes[StringDecoder2.GetString(1580671993)] as ValueEntry).Value == StringDecoder2.GetString(1580694298)) {
					content = MarkupLoader.ToTitleCase(content);
				}
				if ((o.Attributes[StringDecoder2.GetString(1580671993)] as ValueEntry).Value == StringDecoder2.GetString(1580671876)) {
					content = content.ToUpper();
				}
				if ((o.Attributes[StringDecoder2.GetString(1580671993)] as ValueEntry).Value == StringDecoder2.GetString(1580694309)) {
					content = content.ToLower();
				}
			}
			style += ReportBuilder4.BuildFontStyle(o);
			// Defaults are added only when the font style lacks the matching key text: a default
			// size, a default name, and a fixed fragment.
			if (style.IndexOf(StringDecoder2.GetString(1580726158)) == -1) {
				style = style + StringDecoder2.GetString(1580692977) + MarkupLoader.DefaultFontSize.ToString();
			}
			if (style.IndexOf(StringDecoder2.GetString(1580694325)) == -1) {
				style = style + StringDecoder2.GetString(1580694469) + MarkupLoader.DefaultName;
			}
			if (style.IndexOf(StringDecoder2.GetString(1580696711)) == -1) {
				style += StringDecoder2.GetString(1580694487);
			}
			// When the parent is of one particular kind and has a border-related key, the parent's
			// border style is added to this text's style.
			if (o.context.ElementName().Equals(StringDecoder2.GetString(1580698015)) && ReportBuilder4.HasKeyContaining(o.context.Attributes, StringDecoder2.GetString(1580693832))) {
				style += ReportBuilder4.BuildBorderStyle(o.context);
			}
			// When a mode attribute exists and the content contains either of two fixed strings,
			// one of four exact values decides how they are removed or replaced. In the else case,
			// both strings are simply deleted.
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580694496)) && (TextUtil.ContainsText(content, StringDecoder2.GetString(1580706482)) || TextUtil.ContainsText(content, StringDecoder2.GetString(1580706464)))) {
				if ((o.Attributes[StringDecoder2.GetString(1580694496)] as ResourceLink).Value.Equals(StringDecoder2.GetString(1580694411))) {
					content = content.Replace(StringDecoder2.GetString(1580706482), string.Empty);
					content = content.Replace(StringDecoder2.GetString(1580706464), string.Empty);
				}
				if ((o.Attributes[StringDecoder2.GetString(1580694496)] as ResourceLink).Value.Equals(StringDecoder2.GetString(1580726406))) {
					content = content.Replace(StringDecoder2.GetString(1580694430), StringDecoder2.GetString(1580694417));
					content = content.Replace(StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580694417));
					content = content.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580694417));
				}
				if ((o.Attributes[StringDecoder2.GetString(1580694496)] as ResourceLink).Value.Equals(StringDecoder2.GetString(1580694442))) {
					content = content.Replace(StringDecoder2.GetString(1580694430), StringDecoder2.GetString(1580706615));
					content = content.Replace('\r', ' ');
					content = content.Replace('\n', ' ');
				}
				if ((o.Attributes[StringDecoder2.GetString(1580694496)] as ResourceLink).Value.Equals(StringDecoder2.GetString(1580694449))) {
					// This mode also sets fontSettings.hasEntities and removes a further string.
					this.fontSettings.hasEntities = true;
					content = content.Replace(StringDecoder2.GetString(1580694430), StringDecoder2.GetString(1580694097));
					content = content.Replace(StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580694097));
					content = content.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580694097));
					content = content.Replace(StringDecoder2.GetString(1580709212), string.Empty);
				}
			}
			else {
				content = content.Replace(StringDecoder2.GetString(1580706482), string.Empty);
				content = content.Replace(StringDecoder2.GetString(1580706464), string.Empty);
			}
			// Applies the regex replacement unless attributes say otherwise. The first attribute
			// with one value applies it. The second applies it for one value, skips it for
			// another, and applies it plus a removal for any other. A third attribute skips it for
			// one value. With none of these attributes, it always applies.
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580666022)) || o.Attributes.ContainsKey(StringDecoder2.GetString(1580694119))) {
				if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580666022)) && (o.Attributes[StringDecoder2.GetString(1580666022)] as DefaultValueResolver).Value.Equals(StringDecoder2.GetString(1580669102))) {
					content = System.Text.RegularExpressions.Regex.Replace(content, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
				}
				if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580694119))) {
					if ((o.Attributes[StringDecoder2.GetString(1580694119)] as ResourceValue2).Value.Equals(StringDecoder2.GetString(1580694411))) {
						content = System.Text.RegularExpressions.Regex.Replace(content, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
					}
					else if (!(o.Attributes[StringDecoder2.GetString(1580694119)] as ResourceValue2).Value.Equals(StringDecoder2.GetString(1580726406))) {
						content = System.Text.RegularExpressions.Regex.Replace(content, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
						content = content.Replace(StringDecoder2.GetString(1580709212), string.Empty);
					}
				}
			}
			else if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580724648))) {
				if (!(o.Attributes[StringDecoder2.GetString(1580724648)] as ResourceDirective).Value.Equals(StringDecoder2.GetString(1580694045))) {
					content = System.Text.RegularExpressions.Regex.Replace(content, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
				}
			}
			else {
				content = System.Text.RegularExpressions.Regex.Replace(content, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
			}
			// Content reduced to exactly the replacement string produces no output.
			if (content.Equals(StringDecoder2.GetString(1580706615))) {
				string result = string.Empty;
				return result;
			}
			// Builds a new string one character at a time. A character above U+0100 becomes the
			// marker, its decimal code and the terminator, so U+0410 becomes the marker, "1040"
			// and the terminator. U+0100 and below are copied as they are.
			int num = 0;
			string source = content;
			content = string.Empty;
			if (source.Length > 0) {
				do {
					if (source[num] > '\u0100') {
						string prefix = content;
						int code = (int)source[num];
						content = prefix + StringDecoder2.GetString(1580694281) + code.ToString() + StringDecoder2.GetString(1580697006);
					}
					else {
						content += source[num];
					}
					num++;
				}
				while (num < source.Length);
			}
			// Runs whenever the marker is present, whether added above or already in the text.
			// hasEntities records this on the instance.
			if (content.IndexOf(StringDecoder2.GetString(1580694281)) > -1) {
				content = ReportBuilder4.DecodeNumericEntities(content);
				this.fontSettings.hasEntities = true;
			}
			if (content.IndexOf(StringDecoder2.GetString(1580707030)) > -1) {
				content = ReportBuilder4.DecodeNamedEntities(content);
			}
			// Filler element. For one attribute value it builds a border set and stores it in
			// fontSettings. It then computes a fill string that can be repeated up to a target
			// width.
			if (o.ElementName().Equals(StringDecoder2.GetString(1580719473))) {
				if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580719364)) && (o.Attributes[StringDecoder2.GetString(1580719364)] as PathMatchRule).Value.Equals(StringDecoder2.GetString(1580719379))) {
					StyleColorSet borders = new StyleColorSet();
					if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580719396))) {
						borders.BorderRight.Prefix = (o.Attributes[StringDecoder2.GetString(1580719396)] as TextValueOperation).Text;
					}
					if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580696711))) {
						borders.BorderRight.Color = (o.Attributes[StringDecoder2.GetString(1580696711)] as ColorValue7).Text;
					}
					if (o.Attributes.Contains(StringDecoder2.GetString(1580719591))) {
						borders.BorderRight.LeftMargin = (o.Attributes[StringDecoder2.GetString(1580719591)] as DashStyleRule2).HorizontalScale;
						borders.BorderRight.TopMargin = (o.Attributes[StringDecoder2.GetString(1580719591)] as DashStyleRule2).VerticalScale;
						// One exact Text of the dash rule clears the prefix set above.
						if ((o.Attributes[StringDecoder2.GetString(1580719591)] as DashStyleRule2).Text.Equals(StringDecoder2.GetString(1580699529))) {
							borders.BorderRight.Prefix = string.Empty;
						}
					}
					this.fontSettings.border = borders;
				}
				// fill defaults to a fixed string. Three values of the same attribute select other
				// strings, or the element's extracted text with whitespace collapsed, where an
				// empty result falls back to the default.
				string fill = StringDecoder2.GetString(1580706615);
				if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580719364))) {
					if ((o.Attributes[StringDecoder2.GetString(1580719364)] as PathMatchRule).Value.Equals(StringDecoder2.GetString(1580694039))) {
						fill = StringDecoder2.GetString(1580694056);
					}
					if ((o.Attributes[StringDecoder2.GetString(1580719364)] as PathMatchRule).Value.Equals(StringDecoder2.GetString(1580719199))) {
						fill = StringDecoder2.GetString(1580665401);
					}
					if ((o.Attributes[StringDecoder2.GetString(1580719364)] as PathMatchRule).Value.Equals(StringDecoder2.GetString(1580671717))) {
						fill = MarkupLoader.ExtractText(o);
						if (TextUtil.ContainsText(fill, StringDecoder2.GetString(1580706464)) || TextUtil.ContainsText(fill, StringDecoder2.GetString(1580706482)) || TextUtil.ContainsText(fill, StringDecoder2.GetString(1580709212))) {
							fill = System.Text.RegularExpressions.Regex.Replace(fill, StringDecoder2.GetString(1580694027), StringDecoder2.GetString(1580706615));
						}
						if (string.IsNullOrEmpty(fill)) {
							fill = StringDecoder2.GetString(1580706615);
						}
					}
				}
				// Repeat count. target comes from one attribute, and a second attribute overrides
				// it when present. fill is added once per 10 units, so target 25 gives 3 copies
				// (widths 0, 10 and 20 are below 25), and target 0 or less gives none. A key that
				// only contains the text leaves target at 0.
				if (ReportBuilder4.HasKeyContaining(o.Attributes, StringDecoder2.GetString(1580719559))) {
					float width = 0f;
					string repeated = string.Empty;
					int target = 0;
					if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580719559))) {
						target = System.Convert.ToInt32((o.Attributes[StringDecoder2.GetString(1580719559)] as PercentageFormula2).Value);
					}
					if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580694051))) {
						target = System.Convert.ToInt32((o.Attributes[StringDecoder2.GetString(1580694051)] as NumberedFieldProcessor).Value);
					}
					int step = 10;
					while (width < (float)target) {
						repeated += fill;
						width += (float)step;
					}
					content = repeated;
				}
				else {
					string str = string.Empty;
					if (!fill.EndsWith(StringDecoder2.GetString(1580706615))) {
						fill += StringDecoder2.GetString(1580706615);
					}
					content = str;
				}
			}
			// Four more attributes add prefixed fragments after the defaults above.
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580724296))) {
				style = style + StringDecoder2.GetString(1580694215) + (o.Attributes[StringDecoder2.GetString(1580724296)] as PathResolver3).Text;
			}
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580724309))) {
				style = style + StringDecoder2.GetString(1580694226) + (o.Attributes[StringDecoder2.GetString(1580724309)] as NamedValueBinding).Text;
			}
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580725868))) {
				style = style + StringDecoder2.GetString(1580694267) + (o.Attributes[StringDecoder2.GetString(1580725868)] as PercentFormula).Text;
			}
			if (o.Attributes.ContainsKey(StringDecoder2.GetString(1580718091))) {
				style = style + StringDecoder2.GetString(1580694151) + (o.Attributes[StringDecoder2.GetString(1580718091)] as PercentageCalculator).Text;
			}
			// Whitespace-only content produces nothing, even when a style exists.
			if (content.Trim().Length == 0) {
				string result = string.Empty;
				return result;
			}
			// The wrapper uses one of two fixed strings in both its opening and closing. The
			// second is used when the style contains a certain key text.
			string value = StringDecoder2.GetString(1580694163);
			if (style.IndexOf(StringDecoder2.GetString(1580724533)) > -1) {
				value = StringDecoder2.GetString(1580719891);
			}
			// With doPara set, nothing is emitted and only pendingSection is cleared.
			if (doPara) {
				logger.pendingSection = null;
			}
			else if (style.Length > 0) {
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(levee) + StringDecoder2.GetString(1580706448) + value + StringDecoder2.GetString(1580690304) + style + StringDecoder2.GetString(1580700880);
				text += StringDecoder2.GetString(1580706472);
				text += content;
				text = text + StringDecoder2.GetString(1580706464) + ReportBuilder4.Indent(levee) + StringDecoder2.GetString(1580694180) + value + StringDecoder2.GetString(1580706472);
			}
			else {
				// With an empty style, the content is returned without any wrapper.
				text += content;
			}
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
		return text;
	}

	/// <summary>
	/// Handles an image element without producing text. It needs the image attribute and a non-null
	/// sharedState. When border or font-file keys exist, it switches to a child context that points
	/// at the element. It encodes the image as PNG unless the attribute value starts with a certain
	/// prefix. Any failure is logged.
	/// </summary>
	private static void RenderImage(ReportElement obj, ReportBuilder4.RenderContext logger, bool doPara) {
		try {
			if (!obj.Attributes.Contains(StringDecoder2.GetString(1580717636))) {
				return;
			}
			if (logger.sharedState == null) {
				return;
			}
			// The child context shares sharedState and replaces logger for the rest of the method,
			// so the caller's context is left unchanged.
			if (ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580693832)) || ReportBuilder4.HasKeyContaining(obj.Attributes, StringDecoder2.GetString(1580725482))) {
				ReportBuilder4.RenderContext imageContext = new ReportBuilder4.RenderContext();
				imageContext.sharedState = logger.sharedState;
				imageContext.parentContext = logger;
				imageContext.pageSlot = (obj as PageSlotTree);
				logger = imageContext;
			}
			string text = string.Empty;
			if ((obj.Attributes[StringDecoder2.GetString(1580717636)] as ImageLoader).Value != null) {
				text = (obj.Attributes[StringDecoder2.GetString(1580717636)] as ImageLoader).Value;
			}
			// obj is cast to an image holder here. A failed cast or a missing image throws, and
			// the catch logs it.
			if (!text.StartsWith(StringDecoder2.GetString(1580694207))) {
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				((System.Drawing.Image)(obj as ImageScaler).Image).Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
			}
			if (doPara) {
				logger.pendingSection = null;
			}
		}
		catch (System.Exception exception) {
			ErrorLog.Write(exception);
		}
	}

	/// <summary>
	/// Repeats a fixed unit n times. n of 3 gives three copies, and zero or negative n gives an
	/// empty string.
	/// </summary>
	private static string Indent(int n) {
		string text = string.Empty;
		int num = 0;
		while (num < n) {
			text += StringDecoder2.GetString(1580726710);
			num++;
		}
		return text;
	}

	/// <summary>
	/// Renders the children of obj's caption children. When there are several, each result
	/// overwrites the previous one, so only the last is returned. With no caption child, the result
	/// is an empty string.
	/// </summary>
	private string RenderCaption(ReportElement obj, ReportBuilder4.RenderContext logger, int lev) {
		string text = string.Empty;
		foreach (ReportElement child in obj.Children) {
			if (child.ElementName() == StringDecoder2.GetString(1580695228)) {
				// The caption element itself is not passed to RenderNode, so its own branch, which
				// returns empty, is bypassed here.
				text = this.RenderChildren(child, logger, lev);
			}
		}
		return text;
	}
}
