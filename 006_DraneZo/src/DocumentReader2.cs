/*
 * Builds a ConfigNode from an XML reader by recursive descent. Convert checks the root element,
 * then passes each recognised child to a private reader method, and each of those walks its own
 * attributes and children to fill the matching part of the model. Every private method advances
 * the shared reader field, and Convert also sets the config field they write into, so Convert must
 * run first. Names are compared with StringTable5 strings, often through name-to-index
 * dictionaries built lazily in static CharMapTables fields and then switched on. Nested parts are
 * delegated to lazily created handler objects: rules, brushes, media elements and extensions.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// The reader and config are instance fields, so the last conversion's state stays in the object
/// after Convert returns and is replaced by the next call.
/// </summary>
internal sealed class DocumentReader2 : IConverter3
{
	/// <summary>
	/// Each of the four handler fields starts null and is filled by its Get method on first use.
	/// Only the rule resolver can also be set from outside.
	/// </summary>
	private IStyleResolver extensionHandler;

	private IRecordReader spanHandler;

	private IElementFactory mediaHandler;

	/// <summary>
	/// Convert sets this field, and every private method reads and advances it. None of them takes
	/// the reader as a parameter.
	/// </summary>
	private XmlReaderWrapper reader;

	/// <summary>
	/// ReadDocument writes into this model's settings, so the model must exist before that call
	/// runs.
	/// </summary>
	private ConfigNode config;

	private IRuleResolver styleHandler;

	public ConfigNode Convert(XmlReaderWrapper xmlReader)
	{
		reader = xmlReader;
		// When the current element's local name differs from the expected root, Convert returns
		// null without building a model. A matching root with no useful children still yields a
		// new ConfigNode.
		if (xmlReader.GetLocalName() != StringTable5.Lookup(-844397421))
		{
			return null;
		}
		// The model is created only after the root check passes, and each call replaces the
		// previous one.
		config = new ConfigNode();
		// Each pass handles one child of the root. The loop stops when AdvanceToEnd returns false
		// for the root name.
		while (xmlReader.AdvanceToEnd(StringTable5.Lookup(-844397421)))
		{
			string name = xmlReader.GetLocalName();
			if (name == StringTable5.Lookup(-844397691))
			{
				ReadDocument();
				continue;
			}
			if (name == StringTable5.Lookup(-844397688))
			{
				// Only the presence of this element matters. None of its attributes or content is
				// read here.
				config.SetIsFlagged(true);
				continue;
			}
			if (name == StringTable5.Lookup(-845109195))
			{
				// Rule parsing is handed to the style handler together with the shared reader. The
				// default ElementParser is created on first use unless SetStyleHandler supplied
				// another resolver.
				config.SetRules(GetStyleHandler().ResolveAll(reader));
				continue;
			}
			// Unmatched children are skipped, so only the three names above change the model.
			xmlReader.SkipCurrentElement();
		}
		return config;
	}

	/// <summary>
	/// Dispatches the document element's children into config's settings. Content replaces the
	/// earlier value, while layouts and styles are filled into objects the settings already hold.
	/// </summary>
	private void ReadDocument()
	{
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844397691)))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844730138))
			{
				// ReadContent builds a new ContentHost each time. If this child repeats, the last
				// one replaces the earlier ones.
				config.GetSettings().SetContent(ReadContent());
				continue;
			}
			if (name == StringTable5.Lookup(-844397672))
			{
				// The layout and style readers mutate the existing objects in place. Repeated
				// elements therefore merge, and later values overwrite earlier ones field by
				// field.
				ReadLayouts(config.GetSettings().GetLayouts());
				continue;
			}
			if (name == StringTable5.Lookup(-844397655))
			{
				ReadStyles(config.GetSettings().GetStyles());
				continue;
			}
			reader.SkipCurrentElement();
		}
	}

	/// <summary>
	/// Reads the styles element's attributes into styles, then consumes its children until the
	/// element ends.
	/// </summary>
	private void ReadStyles(StyleSet2 styles)
	{
		string name = null;
		while (reader.MoveToNextNonNamespaceAttribute())
		{
			name = reader.GetLocalName();
			if (name != null)
			{
				// The table is built once, on the first non-null attribute name, and kept in a
				// static field that every instance shares. It is built before TryGetValue runs, so
				// the lookup never sees a null table.
				if (CharMapTables.CharMapTable21 == null)
				{
					CharMapTables.CharMapTable21 = new Dictionary<string, int>(19)
					{
						{ StringTable5.Lookup(-844728534), 0 },
						{ StringTable5.Lookup(-844397636), 1 },
						{ StringTable5.Lookup(-844395444), 2 },
						{ StringTable5.Lookup(-844395439), 3 },
						{ StringTable5.Lookup(-844395418), 4 },
						{ StringTable5.Lookup(-844395413), 5 },
						{ StringTable5.Lookup(-844395408), 6 },
						{ StringTable5.Lookup(-844395518), 7 },
						{ StringTable5.Lookup(-844395504), 8 },
						{ StringTable5.Lookup(-844395482), 9 },
						{ StringTable5.Lookup(-844395479), 10 },
						{ StringTable5.Lookup(-844395460), 11 },
						{ StringTable5.Lookup(-844395313), 12 },
						{ StringTable5.Lookup(-844395299), 13 },
						{ StringTable5.Lookup(-844395274), 14 },
						{ StringTable5.Lookup(-844987155), 15 },
						{ StringTable5.Lookup(-844730273), 16 },
						{ StringTable5.Lookup(-844395389), 17 },
						{ StringTable5.Lookup(-844726491), 18 }
					};
				}
				// Unknown attribute names match nothing and are ignored. For example, a name
				// mapped to 2 sends GetValueAsInt to the Left edge of the styles' Resources.
				if (CharMapTables.CharMapTable21.TryGetValue(name, out var value))
				{
					switch (value)
					{
					case 0:
						styles.SetDocument(ReadDocumentModel());
						break;
					case 1:
						styles.SetIsVisible(reader.GetValueAsBool());
						break;
					case 2:
						// Cases 2 to 5 write the four edges of the one Resources object returned
						// by styles.GetResources().
						styles.GetResources().SetLeft(reader.GetValueAsInt());
						break;
					case 3:
						styles.GetResources().SetRight(reader.GetValueAsInt());
						break;
					case 4:
						styles.GetResources().SetTop(reader.GetValueAsInt());
						break;
					case 5:
						styles.GetResources().SetBottom(reader.GetValueAsInt());
						break;
					case 6:
						styles.SetIsDirty(reader.GetValueAsBool());
						break;
					case 7:
						styles.SetIsEnabled(reader.GetValueAsBool());
						break;
					case 8:
						// The double value is stored wrapped in an Angle.
						styles.SetCache(new Angle(reader.GetValueAsDouble()));
						break;
					case 9:
						styles.SetScale(reader.GetValueAsInt());
						break;
					case 10:
						// A boolean attribute chooses the theme: true gives Dark and false gives
						// Light.
						styles.SetTheme(reader.GetValueAsBool() ? ThemeModel.Dark : ThemeModel.Light);
						break;
					case 11:
						styles.SetDepth(reader.GetValueAsInt());
						break;
					case 12:
						styles.SetIsSealed(reader.GetValueAsBool());
						break;
					case 13:
						styles.SetIsLocked(reader.GetValueAsBool());
						break;
					case 14:
						// Cases 0, 14, 16, 17 and 18 turn the attribute's string value into an
						// enum through small helpers. Each helper falls back to a default member
						// when the value is unknown.
						styles.SetPalette(ReadPalette());
						break;
					case 15:
						styles.SetIsReadOnly(reader.GetValueAsBool());
						break;
					case 16:
						styles.SetSelection(ReadSelection());
						break;
					case 17:
						styles.SetCursor(ReadCursor());
						break;
					case 18:
						styles.SetMode(ReadMode());
						break;
					}
				}
			}
		}
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844397655)))
		{
			string childName = reader.GetLocalName();
			if (childName != null && CharMapTables.CharMapTable22 == null)
			{
				CharMapTables.CharMapTable22 = new Dictionary<string, int>(8)
				{
					{ StringTable5.Lookup(-845107444), 0 },
					{ StringTable5.Lookup(-844395376), 1 },
					{ StringTable5.Lookup(-844395357), 2 },
					{ StringTable5.Lookup(-844395341), 3 },
					{ StringTable5.Lookup(-844395199), 4 },
					{ StringTable5.Lookup(-844398298), 5 },
					{ StringTable5.Lookup(-844398296), 6 },
					{ StringTable5.Lookup(-844395184), 7 }
				};
			}
			if (childName != null && CharMapTables.CharMapTable22.TryGetValue(childName, out var _))
			{
				reader.SkipCurrentElement();
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
	}

	/// <summary>
	/// One listed value gives Disabled. Any other value, including null, gives Enabled.
	/// </summary>
	private ModeKind2 ReadMode()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844747028))
		{
			return ModeKind2.Disabled;
		}
		if (value == StringTable5.Lookup(-844990735))
		{
			return ModeKind2.Enabled;
		}
		return ModeKind2.Enabled;
	}

	/// <summary>
	/// Three listed values map to Normal, Dark and Light. Anything else, including null, gives
	/// Normal.
	/// </summary>
	private CursorModel ReadCursor()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844736617))
		{
			return CursorModel.Normal;
		}
		if (value == StringTable5.Lookup(-844737006))
		{
			return CursorModel.Dark;
		}
		if (value == StringTable5.Lookup(-844883243))
		{
			return CursorModel.Light;
		}
		return CursorModel.Normal;
	}

	/// <summary>
	/// Seven known values map in table order to None through Sixth, and null or unknown values give
	/// None. A null value skips both building and reading the table, so it may stay unbuilt after
	/// the call.
	/// </summary>
	private SelectionModel ReadSelection()
	{
		string name = reader.GetValue();
		if (name != null && CharMapTables.CharMapTable23 == null)
		{
			CharMapTables.CharMapTable23 = new Dictionary<string, int>(7)
			{
				{ StringTable5.Lookup(-844396808), 0 },
				{ StringTable5.Lookup(-844730273), 1 },
				{ StringTable5.Lookup(-844395168), 2 },
				{ StringTable5.Lookup(-844395150), 3 },
				{ StringTable5.Lookup(-844395264), 4 },
				{ StringTable5.Lookup(-844395245), 5 },
				{ StringTable5.Lookup(-844395217), 6 }
			};
		}
		if (name != null && CharMapTables.CharMapTable23.TryGetValue(name, out var value))
		{
			switch (value)
			{
			case 0:
				return SelectionModel.None;
			case 1:
				return SelectionModel.First;
			case 2:
				return SelectionModel.Second;
			case 3:
				return SelectionModel.Third;
			case 4:
				return SelectionModel.Fourth;
			case 5:
				return SelectionModel.Fifth;
			case 6:
				return SelectionModel.Sixth;
			}
		}
		return SelectionModel.None;
	}

	/// <summary>
	/// Uses the same first two keys as ReadCursor but maps them to palette members. Any other value
	/// gives Default.
	/// </summary>
	private PaletteModel ReadPalette()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844736617))
		{
			return PaletteModel.Default;
		}
		if (value == StringTable5.Lookup(-844737006))
		{
			return PaletteModel.Alternate;
		}
		return PaletteModel.Default;
	}

	/// <summary>
	/// Some of these keys also appear in ReadVerticalAlignment and ReadAlignment. The same string
	/// therefore yields different enums depending on which attribute is being read, and unknown
	/// values give None.
	/// </summary>
	private DocumentModel2 ReadDocumentModel()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844727583))
		{
			return DocumentModel2.None;
		}
		if (value == StringTable5.Lookup(-845108043))
		{
			return DocumentModel2.Solid;
		}
		if (value == StringTable5.Lookup(-844752831))
		{
			return DocumentModel2.Gradient;
		}
		if (value == StringTable5.Lookup(-844782735))
		{
			return DocumentModel2.Pattern;
		}
		if (value == StringTable5.Lookup(-844395206))
		{
			return DocumentModel2.Picture;
		}
		return DocumentModel2.None;
	}

	/// <summary>
	/// Ten child names map one-to-one to the ten metrics slots of the layout set. ReadMetrics
	/// consumes each matched child, including that child's own children.
	/// </summary>
	private void ReadLayouts(LayoutSet layouts)
	{
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844397672)))
		{
			string name = reader.GetLocalName();
			if (name != null && CharMapTables.CharMapTable24 == null)
			{
				CharMapTables.CharMapTable24 = new Dictionary<string, int>(10)
				{
					{ StringTable5.Lookup(-844395057), 0 },
					{ StringTable5.Lookup(-844395054), 1 },
					{ StringTable5.Lookup(-844395036), 2 },
					{ StringTable5.Lookup(-844395018), 3 },
					{ StringTable5.Lookup(-844395016), 4 },
					{ StringTable5.Lookup(-844395126), 5 },
					{ StringTable5.Lookup(-844395108), 6 },
					{ StringTable5.Lookup(-844395090), 7 },
					{ StringTable5.Lookup(-844395088), 8 },
					{ StringTable5.Lookup(-844394942), 9 }
				};
			}
			// The null check guards both the table build and the lookup. A null name falls to the
			// skip branch without touching the table.
			if (name != null && CharMapTables.CharMapTable24.TryGetValue(name, out var value))
			{
				switch (value)
				{
				case 0:
					ReadMetrics(layouts.GetMetrics1());
					break;
				case 1:
					ReadMetrics(layouts.GetMetrics2());
					break;
				case 2:
					ReadMetrics(layouts.GetMetrics3());
					break;
				case 3:
					ReadMetrics(layouts.GetMetrics4());
					break;
				case 4:
					ReadMetrics(layouts.GetMetrics5());
					break;
				case 5:
					ReadMetrics(layouts.GetMetrics6());
					break;
				case 6:
					ReadMetrics(layouts.GetMetrics7());
					break;
				case 7:
					ReadMetrics(layouts.GetMetrics8());
					break;
				case 8:
					ReadMetrics(layouts.GetMetrics9());
					break;
				case 9:
					ReadMetrics(layouts.GetMetrics10());
					break;
				}
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
	}

	/// <summary>
	/// Collects the content element's children into a new host. Items are appended in document
	/// order.
	/// </summary>
	private ContentHost ReadContent()
	{
		ContentHost contentHost = new ContentHost();
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844730138)))
		{
			string name = reader.GetLocalName();
			if (name != null && CharMapTables.CharMapTable25 == null)
			{
				// Built on the first non-null child name and reused afterwards by every instance.
				CharMapTables.CharMapTable25 = new Dictionary<string, int>(6)
				{
					{ StringTable5.Lookup(-844736253), 0 },
					{ StringTable5.Lookup(-844394924), 1 },
					{ StringTable5.Lookup(-844728657), 2 },
					{ StringTable5.Lookup(-844752823), 3 },
					{ StringTable5.Lookup(-844725206), 4 },
					{ StringTable5.Lookup(-844394918), 5 }
				};
			}
			if (name != null && CharMapTables.CharMapTable25.TryGetValue(name, out var value))
			{
				switch (value)
				{
				case 0:
					contentHost.AddItem(ReadFrame());
					break;
				case 1:
					contentHost.AddItem(ReadBlock());
					break;
				case 2:
					contentHost.AddItem(ReadDefinition());
					break;
				case 3:
					contentHost.AddItem(ReadEmptyContent());
					break;
				case 4:
					// This child is not added as an item. Its metrics are read into the host's
					// service host instead.
					ReadMetrics(contentHost.GetServiceHost());
					break;
				case 5:
					// This listed name is skipped just like an unlisted one.
					reader.SkipCurrentElement();
					break;
				}
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return contentHost;
	}

	/// <summary>
	/// The element is skipped so its content is consumed, and a default EmptyContent is returned in
	/// its place.
	/// </summary>
	private EmptyContent ReadEmptyContent()
	{
		EmptyContent result = new EmptyContent();
		reader.SkipCurrentElement();
		return result;
	}

	/// <summary>
	/// Reads text and input children until the definition element ends. Other children are skipped.
	/// </summary>
	private Definition ReadDefinition()
	{
		Definition definition = new Definition();
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844728657)))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844727583))
			{
				// Text children are appended, not replaced: pieces "ab" then "c" give "abc". In
				// C#, concatenating a null string treats it as empty.
				definition.SetText(definition.GetText() + reader.ReadText());
			}
			else if (name == StringTable5.Lookup(-844725200))
			{
				// The definition's existing input object is filled in place.
				ReadInput(definition.GetInput());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return definition;
	}

	/// <summary>
	/// Fills input from the current element's attributes and then from its children. It is called
	/// for inputs nested in definitions, blocks, frames and metrics.
	/// </summary>
	private void ReadInput(ConversionInput input)
	{
		string name = null;
		// The element name is captured before the attribute loop because GetLocalName returns
		// attribute names inside that loop. The child loop needs the element's own name to know
		// where it ends.
		string elementName = reader.GetLocalName();
		while (reader.MoveToNextNonNamespaceAttribute())
		{
			name = reader.GetLocalName();
			if (name != null)
			{
				if (CharMapTables.CharMapTable26 == null)
				{
					// Like the other tables, this one is created once and shared through a static
					// field.
					CharMapTables.CharMapTable26 = new Dictionary<string, int>(19)
					{
						{ StringTable5.Lookup(-844394903), 0 },
						{ StringTable5.Lookup(-844752831), 1 },
						{ StringTable5.Lookup(-844750239), 2 },
						{ StringTable5.Lookup(-844394885), 3 },
						{ StringTable5.Lookup(-844424623), 4 },
						{ StringTable5.Lookup(-844395007), 5 },
						{ StringTable5.Lookup(-844394987), 6 },
						{ StringTable5.Lookup(-844723101), 7 },
						{ StringTable5.Lookup(-844723065), 8 },
						{ StringTable5.Lookup(-844394981), 9 },
						{ StringTable5.Lookup(-844722838), 10 },
						{ StringTable5.Lookup(-844722990), 11 },
						{ StringTable5.Lookup(-844394964), 12 },
						{ StringTable5.Lookup(-844394949), 13 },
						{ StringTable5.Lookup(-844394804), 14 },
						{ StringTable5.Lookup(-844400321), 15 },
						{ StringTable5.Lookup(-844723178), 16 },
						{ StringTable5.Lookup(-844727113), 17 },
						{ StringTable5.Lookup(-844723039), 18 }
					};
				}
				if (CharMapTables.CharMapTable26.TryGetValue(name, out var value))
				{
					switch (value)
					{
					case 0:
						input.SetFontName(reader.GetValue());
						break;
					case 1:
						input.SetIsBold(reader.GetValueAsBool());
						break;
					case 2:
						// Font size is a double wrapped in Dimension. Spacing, position and
						// kerning (cases 8, 15 and 17) are ints wrapped in UnitLength.
						input.SetFontSize(new Dimension(reader.GetValueAsDouble()));
						break;
					case 3:
						input.SetColor(reader.GetValue());
						break;
					case 4:
						// Caps, quote style and underline read the string value through helpers
						// that fall back to their first member.
						input.SetCaps(ReadSizeFilter());
						break;
					case 5:
						input.SetIsItalic(reader.GetValueAsBool());
						break;
					case 6:
						input.SetIsStrikeout(reader.GetValueAsBool());
						break;
					case 7:
						input.SetIsHidden(reader.GetValueAsBool());
						break;
					case 8:
						input.SetSpacing(new UnitLength(reader.GetValueAsInt()));
						break;
					case 9:
						input.SetIsShadow(reader.GetValueAsBool());
						break;
					case 10:
						input.SetHighlight(reader.GetValue());
						break;
					case 11:
						input.SetIsOutline(reader.GetValueAsBool());
						break;
					case 12:
						input.SetIsEmboss(reader.GetValueAsBool());
						break;
					case 13:
						input.SetIsEngrave(reader.GetValueAsBool());
						break;
					case 14:
						input.SetScaling(reader.GetValueAsInt());
						break;
					case 15:
						input.SetPosition(new UnitLength(reader.GetValueAsInt()));
						break;
					case 16:
						input.SetQuoteStyle(ReadQuoteStyle());
						break;
					case 17:
						input.SetKerning(new UnitLength(reader.GetValueAsInt()));
						break;
					case 18:
						input.SetUnderline(ReadUnderline());
						break;
					}
				}
			}
		}
		// Children are read until the element named by elementName ends.
		while (reader.AdvanceToEnd(elementName))
		{
			string childName = reader.GetLocalName();
			if (childName != null && CharMapTables.CharMapTable27 == null)
			{
				CharMapTables.CharMapTable27 = new Dictionary<string, int>(22)
				{
					{ StringTable5.Lookup(-845109004), 0 },
					{ StringTable5.Lookup(-844396971), 1 },
					{ StringTable5.Lookup(-844396954), 2 },
					{ StringTable5.Lookup(-844396952), 3 },
					{ StringTable5.Lookup(-844396933), 4 },
					{ StringTable5.Lookup(-844397044), 5 },
					{ StringTable5.Lookup(-844686984), 6 },
					{ StringTable5.Lookup(-844723055), 7 },
					{ StringTable5.Lookup(-844726787), 8 },
					{ StringTable5.Lookup(-844394800), 9 },
					{ StringTable5.Lookup(-844725679), 10 },
					{ StringTable5.Lookup(-844394777), 11 },
					{ StringTable5.Lookup(-844722844), 12 },
					{ StringTable5.Lookup(-844394773), 13 },
					{ StringTable5.Lookup(-844394753), 14 },
					{ StringTable5.Lookup(-844394879), 15 },
					{ StringTable5.Lookup(-844394857), 16 },
					{ StringTable5.Lookup(-844398330), 17 },
					{ StringTable5.Lookup(-844398314), 18 },
					{ StringTable5.Lookup(-844394853), 19 },
					{ StringTable5.Lookup(-844394838), 20 },
					{ StringTable5.Lookup(-845107444), 21 }
				};
			}
			if (childName != null && CharMapTables.CharMapTable27.TryGetValue(childName, out var value))
			{
				switch (value)
				{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					// Six different child names all go to the same brush reader. Each call
					// replaces the brush, so the last such child wins.
					input.SetBrush(GetSpanHandler().ReadBrush(reader));
					break;
				case 6:
					input.SetElement(GetMediaHandler().CreateElement(reader));
					break;
				case 7:
					// Each child of this element is parsed as one extension and added in order. No
					// name check is made per child.
					while (reader.AdvanceToEnd(StringTable5.Lookup(-844723055)))
					{
						input.AddExtension(GetExtensionHandler().ParseItem(reader));
					}
					break;
				case 8:
					// ReadFontInfo returns the object it was given, typed as FontFamilyInfo. The
					// cast back to the concrete type therefore always matches the new instance
					// passed in.
					input.SetPrimaryFont((PrimaryFontInfo)ReadFontInfo(new PrimaryFontInfo()));
					break;
				case 9:
					input.SetSecondaryFont((SecondaryFontInfo)ReadFontInfo(new SecondaryFontInfo()));
					break;
				case 10:
					input.SetTertiaryFont((TertiaryFontInfo)ReadFontInfo(new TertiaryFontInfo()));
					break;
				case 11:
					input.SetQuaternaryFont((QuaternaryFontInfo)ReadFontInfo(new QuaternaryFontInfo()));
					break;
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
					// These listed names are skipped just like unlisted ones.
					reader.SkipCurrentElement();
					break;
				}
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
	}

	/// <summary>
	/// Eighteen known values map in table order to the underline styles. Null or unknown values
	/// give None.
	/// </summary>
	private UnderlineStyle ReadUnderline()
	{
		string name = reader.GetValue();
		if (name != null && CharMapTables.CharMapTable28 == null)
		{
			CharMapTables.CharMapTable28 = new Dictionary<string, int>(18)
			{
				{ StringTable5.Lookup(-844747028), 0 },
				{ StringTable5.Lookup(-845095344), 1 },
				{ StringTable5.Lookup(-844400155), 2 },
				{ StringTable5.Lookup(-844398020), 3 },
				{ StringTable5.Lookup(-844711717), 4 },
				{ StringTable5.Lookup(-844740331), 5 },
				{ StringTable5.Lookup(-845095324), 6 },
				{ StringTable5.Lookup(-844985202), 7 },
				{ StringTable5.Lookup(-844394683), 8 },
				{ StringTable5.Lookup(-845095424), 9 },
				{ StringTable5.Lookup(-845095407), 10 },
				{ StringTable5.Lookup(-845105796), 11 },
				{ StringTable5.Lookup(-844394667), 12 },
				{ StringTable5.Lookup(-845105906), 13 },
				{ StringTable5.Lookup(-844394654), 14 },
				{ StringTable5.Lookup(-844988598), 15 },
				{ StringTable5.Lookup(-845095212), 16 },
				{ StringTable5.Lookup(-844394628), 17 }
			};
		}
		if (name != null && CharMapTables.CharMapTable28.TryGetValue(name, out var value))
		{
			switch (value)
			{
			case 0:
				return UnderlineStyle.None;
			case 1:
				return UnderlineStyle.Words;
			case 2:
				return UnderlineStyle.Single;
			case 3:
				return UnderlineStyle.Double;
			case 4:
				return UnderlineStyle.Heavy;
			case 5:
				return UnderlineStyle.Dotted;
			case 6:
				return UnderlineStyle.HeavyDotted;
			case 7:
				return UnderlineStyle.Dashed;
			case 8:
				return UnderlineStyle.HeavyDashed;
			case 9:
				return UnderlineStyle.LongDashed;
			case 10:
				return UnderlineStyle.HeavyLongDashed;
			case 11:
				return UnderlineStyle.DotDash;
			case 12:
				return UnderlineStyle.HeavyDotDash;
			case 13:
				return UnderlineStyle.DotDotDash;
			case 14:
				return UnderlineStyle.HeavyDotDotDash;
			case 15:
				return UnderlineStyle.Wavy;
			case 16:
				return UnderlineStyle.HeavyWavy;
			case 17:
				return UnderlineStyle.DoubleWavy;
			}
		}
		return UnderlineStyle.None;
	}

	/// <summary>
	/// Reads only attributes: four names set id, name, width and type, and other names are ignored.
	/// This method does not advance through the element's children.
	/// </summary>
	private FontFamilyInfo ReadFontInfo(FontFamilyInfo target)
	{
		while (reader.MoveToNextNonNamespaceAttribute())
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844737424))
			{
				target.SetId(reader.GetValueAsInt());
			}
			else if (name == StringTable5.Lookup(-844394738))
			{
				target.SetName(reader.GetValue());
			}
			else if (name == StringTable5.Lookup(-844394735))
			{
				target.SetWidth(reader.GetValueAsInt());
			}
			else if (name == StringTable5.Lookup(-844422713))
			{
				target.SetType(reader.GetValue());
			}
		}
		return target;
	}

	/// <summary>
	/// Three known values map to No, Single and Double. Anything else gives No.
	/// </summary>
	private QuoteStyle ReadQuoteStyle()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844394705))
		{
			return QuoteStyle.No;
		}
		if (value == StringTable5.Lookup(-844400187))
		{
			return QuoteStyle.Single;
		}
		if (value == StringTable5.Lookup(-844400171))
		{
			return QuoteStyle.Double;
		}
		return QuoteStyle.No;
	}

	/// <summary>
	/// The first key is the same one that gives Disabled in ReadMode and None in ReadUnderline.
	/// Unknown values give None.
	/// </summary>
	private SizeFilter ReadSizeFilter()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844747028))
		{
			return SizeFilter.None;
		}
		if (value == StringTable5.Lookup(-844673335))
		{
			return SizeFilter.Small;
		}
		if (value == StringTable5.Lookup(-844785155))
		{
			return SizeFilter.All;
		}
		return SizeFilter.None;
	}

	/// <summary>
	/// Id and name are read from attributes before any children. When an attribute is missing they
	/// default to Guid.Empty and the empty string.
	/// </summary>
	private ContentBlock ReadBlock()
	{
		ContentBlock block = new ContentBlock();
		block.SetId(reader.GetGuidAttribute(StringTable5.Lookup(-844728622), Guid.Empty));
		block.SetName(reader.GetAttributeOrDefault(StringTable5.Lookup(-844747364), string.Empty));
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844394924)))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844725200))
			{
				// The block's own input and metrics objects are filled in place. Repeated children
				// overwrite fields one by one.
				ReadInput(block.GetInput());
			}
			else if (name == StringTable5.Lookup(-844725206))
			{
				ReadMetrics(block.GetMetrics());
			}
			else if (name == StringTable5.Lookup(-844727583))
			{
				// Text accumulates the same way as in ReadDefinition.
				block.SetText(block.GetText() + reader.ReadText());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return block;
	}

	/// <summary>
	/// Uses the same pattern as ReadInput: attributes first, then children up to the captured
	/// element name. The two methods recurse into each other through case 0 below.
	/// </summary>
	private void ReadMetrics(Metrics3 metrics)
	{
		string name = null;
		// The element name is captured before the attribute loop moves the reader onto attributes.
		string elementName = reader.GetLocalName();
		while (reader.MoveToNextNonNamespaceAttribute())
		{
			name = reader.GetLocalName();
			if (name != null)
			{
				if (CharMapTables.CharMapTable29 == null)
				{
					CharMapTables.CharMapTable29 = new Dictionary<string, int>(11)
					{
						{ StringTable5.Lookup(-845107367), 0 },
						{ StringTable5.Lookup(-844394704), 1 },
						{ StringTable5.Lookup(-844394559), 2 },
						{ StringTable5.Lookup(-844394541), 3 },
						{ StringTable5.Lookup(-844394528), 4 },
						{ StringTable5.Lookup(-844704824), 5 },
						{ StringTable5.Lookup(-844394511), 6 },
						{ StringTable5.Lookup(-844728403), 7 },
						{ StringTable5.Lookup(-844394624), 8 },
						{ StringTable5.Lookup(-844394603), 9 },
						{ StringTable5.Lookup(-844722844), 10 }
					};
				}
				if (CharMapTables.CharMapTable29.TryGetValue(name, out var value))
				{
					switch (value)
					{
					case 0:
						// Alignment and vertical alignment go through string helpers. The
						// remaining attributes are plain ints or bools.
						metrics.SetAlignment(ReadAlignment());
						break;
					case 1:
						metrics.SetLeftIndent(reader.GetValueAsInt());
						break;
					case 2:
						metrics.SetKeepLines(reader.GetValueAsBool());
						break;
					case 3:
						metrics.SetKeepNext(reader.GetValueAsBool());
						break;
					case 4:
						metrics.SetVerticalAlignment(ReadVerticalAlignment());
						break;
					case 5:
						metrics.SetRightIndent(reader.GetValueAsInt());
						break;
					case 6:
						metrics.SetPageBreakBefore(reader.GetValueAsBool());
						break;
					case 7:
						metrics.SetFirstLineIndent(reader.GetValueAsInt());
						break;
					case 8:
						metrics.SetSpaceBefore(reader.GetValueAsInt());
						break;
					case 9:
						metrics.SetSpaceAfter(reader.GetValueAsInt());
						break;
					case 10:
						metrics.SetWidowControl(reader.GetValueAsBool());
						break;
					}
				}
			}
		}
		while (reader.AdvanceToEnd(elementName))
		{
			string childName = reader.GetLocalName();
			if (childName != null && CharMapTables.CharMapTable30 == null)
			{
				// Only the first four names are read. Every other listed name is skipped.
				CharMapTables.CharMapTable30 = new Dictionary<string, int>(17)
				{
					{ StringTable5.Lookup(-844394598), 0 },
					{ StringTable5.Lookup(-844394579), 1 },
					{ StringTable5.Lookup(-844394575), 2 },
					{ StringTable5.Lookup(-844396476), 3 },
					{ StringTable5.Lookup(-844396457), 4 },
					{ StringTable5.Lookup(-844396441), 5 },
					{ StringTable5.Lookup(-844396438), 6 },
					{ StringTable5.Lookup(-844396419), 7 },
					{ StringTable5.Lookup(-844396543), 8 },
					{ StringTable5.Lookup(-844396525), 9 },
					{ StringTable5.Lookup(-844396506), 10 },
					{ StringTable5.Lookup(-844396489), 11 },
					{ StringTable5.Lookup(-844396486), 12 },
					{ StringTable5.Lookup(-844396340), 13 },
					{ StringTable5.Lookup(-844396322), 14 },
					{ StringTable5.Lookup(-844396319), 15 },
					{ StringTable5.Lookup(-845107444), 16 }
				};
			}
			if (childName != null && CharMapTables.CharMapTable30.TryGetValue(childName, out var value))
			{
				switch (value)
				{
				case 0:
					// The nested input goes into the metrics' own input object.
					ReadInput(metrics.GetInput());
					break;
				case 1:
					// Each spacing child is parsed by ReadMeasurer. A null is stored when none of
					// that child's own children matched.
					metrics.SetLineSpacing(ReadMeasurer());
					break;
				case 2:
					metrics.SetBeforeSpacing(ReadMeasurer());
					break;
				case 3:
					metrics.SetAfterSpacing(ReadMeasurer());
					break;
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
					reader.SkipCurrentElement();
					break;
				}
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
	}

	/// <summary>
	/// The result comes from whichever recognised child appears last, or is null if none does. For
	/// example, a fixed child with no size attribute gives a Dimension of 100000.0.
	/// </summary>
	private IMeasurer ReadMeasurer()
	{
		string elementName = reader.GetLocalName();
		IMeasurer result = null;
		while (reader.AdvanceToEnd(elementName))
		{
			string name = reader.GetLocalName();
			if (name == StringTable5.Lookup(-844396300))
			{
				double size = reader.GetDoubleAttribute(StringTable5.Lookup(-844727135), 100000.0);
				FixedMeasurer measurer = new FixedMeasurer();
				measurer.SetValue(new Dimension(size));
				result = measurer;
			}
			else if (name == StringTable5.Lookup(-844396409))
			{
				// A missing attribute gives -1, so a scale calculator is built only for a positive
				// value. A value of 0 or -1 leaves the earlier result unchanged.
				int scale = reader.GetIntAttribute(StringTable5.Lookup(-844727135), -1);
				if (scale > 0)
				{
					ScaleCalculator2 calculator = new ScaleCalculator2();
					calculator.SetBaseScale(new UnitLength(scale));
					result = calculator;
				}
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return result;
	}

	/// <summary>
	/// Both the explicit baseline key and any unknown value give Baseline. The other helpers fall
	/// back to their first member instead.
	/// </summary>
	private VerticalAlignment2 ReadVerticalAlignment()
	{
		string value = reader.GetValue();
		if (value == StringTable5.Lookup(-844740210))
		{
			return VerticalAlignment2.Automatic;
		}
		if (value == StringTable5.Lookup(-844727583))
		{
			return VerticalAlignment2.Top;
		}
		if (value == StringTable5.Lookup(-845108043))
		{
			return VerticalAlignment2.Center;
		}
		if (value == StringTable5.Lookup(-844752831))
		{
			return VerticalAlignment2.Bottom;
		}
		if (value == StringTable5.Lookup(-844942904))
		{
			return VerticalAlignment2.Baseline;
		}
		return VerticalAlignment2.Baseline;
	}

	/// <summary>
	/// Seven known values map in table order from Left to ThaiDistributed. Null or unknown values
	/// give Left.
	/// </summary>
	private TextAlignment ReadAlignment()
	{
		string name = reader.GetValue();
		if (name != null && CharMapTables.CharMapTable31 == null)
		{
			CharMapTables.CharMapTable31 = new Dictionary<string, int>(7)
			{
				{ StringTable5.Lookup(-844715329), 0 },
				{ StringTable5.Lookup(-845108043), 1 },
				{ StringTable5.Lookup(-844728657), 2 },
				{ StringTable5.Lookup(-844782735), 3 },
				{ StringTable5.Lookup(-844396406), 4 },
				{ StringTable5.Lookup(-844395206), 5 },
				{ StringTable5.Lookup(-844396388), 6 }
			};
		}
		if (name != null && CharMapTables.CharMapTable31.TryGetValue(name, out var value))
		{
			switch (value)
			{
			case 0:
				return TextAlignment.Left;
			case 1:
				return TextAlignment.Center;
			case 2:
				return TextAlignment.Right;
			case 3:
				return TextAlignment.Justified;
			case 4:
				return TextAlignment.JustifiedLow;
			case 5:
				return TextAlignment.Distributed;
			case 6:
				return TextAlignment.ThaiDistributed;
			}
		}
		return TextAlignment.Left;
	}

	/// <summary>
	/// Only input children of a frame are read. All others are skipped.
	/// </summary>
	private ContentFrame ReadFrame()
	{
		ContentFrame frame = new ContentFrame();
		while (reader.AdvanceToEnd(StringTable5.Lookup(-844736253)))
		{
			string name = reader.GetLocalName();
			if (name != null && name == StringTable5.Lookup(-844725200))
			{
				ReadInput(frame.GetInput());
			}
			else
			{
				reader.SkipCurrentElement();
			}
		}
		return frame;
	}

	/// <summary>
	/// Creates the default ElementParser on first use. Calling SetStyleHandler before Convert
	/// substitutes another resolver, and setting null makes the next call create the default again.
	/// </summary>
	public IRuleResolver GetStyleHandler()
	{
		if (styleHandler == null)
		{
			styleHandler = new ElementParser();
		}
		return styleHandler;
	}

	public void SetStyleHandler(IRuleResolver handler)
	{
		styleHandler = handler;
	}

	/// <summary>
	/// Created on first use and kept for the life of the instance. The same object reads every
	/// brush child.
	/// </summary>
	public IRecordReader GetSpanHandler()
	{
		if (spanHandler == null)
		{
			spanHandler = new ElementReader();
		}
		return spanHandler;
	}

	/// <summary>
	/// Created on first use and reused for every media child.
	/// </summary>
	public IElementFactory GetMediaHandler()
	{
		if (mediaHandler == null)
		{
			mediaHandler = new DocumentParser();
		}
		return mediaHandler;
	}

	/// <summary>
	/// Created on first use and reused for every extension item.
	/// </summary>
	public IStyleResolver GetExtensionHandler()
	{
		if (extensionHandler == null)
		{
			extensionHandler = new ElementParser2();
		}
		return extensionHandler;
	}
}
