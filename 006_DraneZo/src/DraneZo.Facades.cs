/*
 * Maps input strings to nested enum values, and maps two of those enums back to strings. Each
 * Parse method compares its input, in a fixed chain, with strings returned by StringDecoder.cnxq
 * for integer keys, and returns the member tied to the first match. Most chains use ordinal,
 * case-sensitive ==; five go through the shared IgnoreCaseComparison field instead. Unmatched
 * input raises ArgumentException in every parser except ParsePresenceState, which falls back to
 * Other. GetGlyphName and GetCornerStyleName work in the other direction and never throw. The only
 * state is the comparison field, so calls need no particular order.
 */
using System;

/// <summary>
/// Holds the parsers and formatters as static methods, with the target enums nested inside. Callers
/// therefore write EnumParser.X for each type, and no instance is ever created or needed.
/// </summary>
internal sealed class EnumParser
{
	/// <summary>
	/// Read by ParseAnchorPosition, ParseToggleSetting, ParseTextAlignment, ParseVerticalAlignment
	/// and ParseExpandDirection. Invariant culture plus ignore-case means a value that differs from
	/// the decoded text only in letter case still matches in those five. All other parsers use ==
	/// and stay case-sensitive. The field is static but not readonly, so assigning it would change
	/// the matching rules of all five at once.
	/// </summary>
	private static StringComparison IgnoreCaseComparison = StringComparison.InvariantCultureIgnoreCase;

	/// <summary>
	/// Three keys, three members. The Even key is the same cnxq argument that ParseParityFilter
	/// uses for Even. The Left and Right keys also appear in ParseCaptionSide,
	/// ParseNavigationDirection and ParseTextAlignment.
	/// </summary>
	internal static EnumParser.PageSide ParsePageSide(string value)
	{
		if (value == StringDecoder.cnxq(-1297744900))
		{
			return EnumParser.PageSide.Even;
		}
		if (value == StringDecoder.cnxq(-1297752514))
		{
			return EnumParser.PageSide.Left;
		}
		if (value == StringDecoder.cnxq(-1297746182))
		{
			return EnumParser.PageSide.Right;
		}
		// The rejected input becomes the exception message, so a caller logging the exception sees
		// the exact text that failed to match.
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Tests its five keys in declaration order. For example, input equal to cnxq(-1297522620)
	/// fails the None, Mod10 and _1mod10_1mod11 tests and returns Mod10Double, whose implicit
	/// integer value is 3.
	/// </summary>
	internal static EnumParser.BarcodeChecksum ParseBarcodeChecksum(string value)
	{
		// The same key -1297766808 maps to None in ten other parsers, including
		// ParseCompressionMode, ParseCaptionPlacement and ParseImageScaling.
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.BarcodeChecksum.None;
		}
		if (value == StringDecoder.cnxq(-1297522585))
		{
			return EnumParser.BarcodeChecksum.Mod10;
		}
		if (value == StringDecoder.cnxq(-1297522576))
		{
			return EnumParser.BarcodeChecksum._1mod10_1mod11;
		}
		if (value == StringDecoder.cnxq(-1297522620))
		{
			return EnumParser.BarcodeChecksum.Mod10Double;
		}
		// The Auto key is shared with ParsePageSelection, ParseToggleMode, ParseHyphenationMode
		// and ParseToggleSetting.
		if (value == StringDecoder.cnxq(-1297759926))
		{
			return EnumParser.BarcodeChecksum.Auto;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Only two inputs are accepted: the shared None key and one key for FlateCompress. Anything
	/// else throws.
	/// </summary>
	internal static EnumParser.CompressionMode2 ParseCompressionMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.CompressionMode2.None;
		}
		if (value == StringDecoder.cnxq(-1297522607))
		{
			return EnumParser.CompressionMode2.FlateCompress;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// None is tested last here, although the other parsers that use the shared None key test it at
	/// various positions. Because the keys differ, the order changes only how many comparisons run,
	/// not which member is returned.
	/// </summary>
	internal static EnumParser.CaptionPlacement ParseCaptionPlacement(string value)
	{
		if (value == StringDecoder.cnxq(-1298013489))
		{
			return EnumParser.CaptionPlacement.Below;
		}
		if (value == StringDecoder.cnxq(-1298013477))
		{
			return EnumParser.CaptionPlacement.Above;
		}
		if (value == StringDecoder.cnxq(-1297522651))
		{
			return EnumParser.CaptionPlacement.AboveEmbedded;
		}
		if (value == StringDecoder.cnxq(-1297522631))
		{
			return EnumParser.CaptionPlacement.BelowEmbedded;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.CaptionPlacement.None;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// A plain four-way lookup. Input matching none of the four keys throws ArgumentException
	/// carrying that input.
	/// </summary>
	internal static EnumParser.BarcodeType ParseBarcodeType(string value)
	{
		if (value == StringDecoder.cnxq(-1297522675))
		{
			return EnumParser.BarcodeType.UsCarrier;
		}
		if (value == StringDecoder.cnxq(-1297522659))
		{
			return EnumParser.BarcodeType.InternationalCarrier;
		}
		if (value == StringDecoder.cnxq(-1297522184))
		{
			return EnumParser.BarcodeType.SecureSymbol;
		}
		if (value == StringDecoder.cnxq(-1297522225))
		{
			return EnumParser.BarcodeType.StandardSymbol;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// None uses the shared key -1297766808 and is tested after the three keys specific to this
	/// parser.
	/// </summary>
	internal static EnumParser.BindingScope ParseBindingScope(string value)
	{
		if (value == StringDecoder.cnxq(-1298007755))
		{
			return EnumParser.BindingScope.Once;
		}
		if (value == StringDecoder.cnxq(-1297122390))
		{
			return EnumParser.BindingScope.DataRef;
		}
		if (value == StringDecoder.cnxq(-1297984170))
		{
			return EnumParser.BindingScope.Global;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.BindingScope.None;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Open is matched through the key that ParseAccessLevel also uses for AccessLevel.Open.
	/// </summary>
	internal static EnumParser.PanelState ParsePanelState(string value)
	{
		if (value == StringDecoder.cnxq(-1297522272))
		{
			return EnumParser.PanelState.Close;
		}
		if (value == StringDecoder.cnxq(-1298029958))
		{
			return EnumParser.PanelState.Open;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The only parser that never throws. Input matching none of the four keys comes back as Other,
	/// so callers must handle Other instead of catching an exception.
	/// </summary>
	internal static EnumParser.PresenceState ParsePresenceState(string value)
	{
		if (value == StringDecoder.cnxq(-1297638581))
		{
			return EnumParser.PresenceState.Visible;
		}
		if (value == StringDecoder.cnxq(-1297797271))
		{
			return EnumParser.PresenceState.Hidden;
		}
		if (value == StringDecoder.cnxq(-1297522260))
		{
			return EnumParser.PresenceState.Inactive;
		}
		if (value == StringDecoder.cnxq(-1297280814))
		{
			return EnumParser.PresenceState.Invisible;
		}
		// Reached for every unmatched string, whatever its content. No error is raised, so input
		// that cannot be recognised is indistinguishable from input meant to be Other.
		return EnumParser.PresenceState.Other;
	}

	/// <summary>
	/// The ContentArea and PageArea keys are the same ones ParseOverflowTarget uses. Auto is the
	/// shared Auto key.
	/// </summary>
	internal static EnumParser.PageSelection ParsePageSelection(string value)
	{
		if (value == StringDecoder.cnxq(-1297759926))
		{
			return EnumParser.PageSelection.Auto;
		}
		if (value == StringDecoder.cnxq(-1297521142))
		{
			return EnumParser.PageSelection.ContentArea;
		}
		if (value == StringDecoder.cnxq(-1297522241))
		{
			return EnumParser.PageSelection.PageArea;
		}
		if (value == StringDecoder.cnxq(-1297522290))
		{
			return EnumParser.PageSelection.PageEven;
		}
		if (value == StringDecoder.cnxq(-1297522279))
		{
			return EnumParser.PageSelection.PageOdd;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Tests Inverted first and Push last. The None member is reached through the shared None key.
	/// </summary>
	internal static EnumParser.ButtonAppearance ParseButtonAppearance(string value)
	{
		if (value == StringDecoder.cnxq(-1297520717))
		{
			return EnumParser.ButtonAppearance.Inverted;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.ButtonAppearance.None;
		}
		if (value == StringDecoder.cnxq(-1297808215))
		{
			return EnumParser.ButtonAppearance.Outline;
		}
		if (value == StringDecoder.cnxq(-1297522325))
		{
			return EnumParser.ButtonAppearance.Push;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Accepts the Disabled, Error and Warning keys also used by ParseValidationSeverity, plus an
	/// Ignore key that ParseValidationSeverity does not accept.
	/// </summary>
	internal static EnumParser.ValidationAction ParseValidationAction(string value)
	{
		if (value == StringDecoder.cnxq(-1298024483))
		{
			return EnumParser.ValidationAction.Disabled;
		}
		if (value == StringDecoder.cnxq(-1297716948))
		{
			return EnumParser.ValidationAction.Error;
		}
		if (value == StringDecoder.cnxq(-1297787635))
		{
			return EnumParser.ValidationAction.Ignore;
		}
		if (value == StringDecoder.cnxq(-1297522314))
		{
			return EnumParser.ValidationAction.Warning;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Compares case-sensitively. ParseVerticalAlignment uses the same Top and Bottom keys but
	/// ignores case, so input differing only in case is accepted there and rejected here.
	/// </summary>
	internal static EnumParser.CaptionSide ParseCaptionSide(string value)
	{
		if (value == StringDecoder.cnxq(-1297752514))
		{
			return EnumParser.CaptionSide.Left;
		}
		if (value == StringDecoder.cnxq(-1297746199))
		{
			return EnumParser.CaptionSide.Bottom;
		}
		if (value == StringDecoder.cnxq(-1297768326))
		{
			return EnumParser.CaptionSide.Inline;
		}
		if (value == StringDecoder.cnxq(-1297746182))
		{
			return EnumParser.CaptionSide.Right;
		}
		if (value == StringDecoder.cnxq(-1297768241))
		{
			return EnumParser.CaptionSide.Top;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Uses exactly the keys and order of ParseRequirementLevel but returns the separate
	/// ObligationLevel enum. Changing one method does not change the other.
	/// </summary>
	internal static EnumParser.ObligationLevel ParseObligationLevel(string value)
	{
		if (value == StringDecoder.cnxq(-1298101515))
		{
			return EnumParser.ObligationLevel.Optional;
		}
		if (value == StringDecoder.cnxq(-1298101526))
		{
			return EnumParser.ObligationLevel.Required;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Formats a CheckGlyph as a decoded string. None of its seven keys matches a key
	/// ParseCheckGlyph compares against, so these strings form a separate set from the parser's
	/// inputs. The Square key here is also the fallback string of GetCornerStyleName.
	/// </summary>
	internal static string GetGlyphName(EnumParser.CheckGlyph glyph)
	{
		switch (glyph)
		{
			case EnumParser.CheckGlyph.Default:
				return StringDecoder.cnxq(-1297749840);
			case EnumParser.CheckGlyph.Check:
				return StringDecoder.cnxq(-1297267369);
			case EnumParser.CheckGlyph.Circle:
				return StringDecoder.cnxq(-1297279566);
			case EnumParser.CheckGlyph.Cross:
				return StringDecoder.cnxq(-1297267421);
			case EnumParser.CheckGlyph.Diamond:
				return StringDecoder.cnxq(-1297276505);
			case EnumParser.CheckGlyph.Square:
				return StringDecoder.cnxq(-1297970963);
			case EnumParser.CheckGlyph.Star:
				return StringDecoder.cnxq(-1297267409);
			// Catches integers cast to CheckGlyph that name no member and gives them the same
			// string as Default, so the method never throws.
			default:
				return StringDecoder.cnxq(-1297749840);
		}
	}

	/// <summary>
	/// Only Round gets its own string. Square, and any other integer cast to CornerStyle, falls to
	/// the second key.
	/// </summary>
	internal static string GetCornerStyleName(EnumParser.CornerStyle style)
	{
		if (style == EnumParser.CornerStyle.Round)
		{
			return StringDecoder.cnxq(-1298130760);
		}
		// Key -1297970963 is also the one GetGlyphName returns for CheckGlyph.Square.
		return StringDecoder.cnxq(-1297970963);
	}

	/// <summary>
	/// Seven keys for seven members, tested in declaration order. The Square key -1298012501 is
	/// shared with ParseCornerStyle, ParseRoundedShape and ParseLineCap.
	/// </summary>
	internal static EnumParser.CheckGlyph ParseCheckGlyph(string value)
	{
		if (value == StringDecoder.cnxq(-1297769755))
		{
			return EnumParser.CheckGlyph.Default;
		}
		if (value == StringDecoder.cnxq(-1298068225))
		{
			return EnumParser.CheckGlyph.Check;
		}
		if (value == StringDecoder.cnxq(-1297617801))
		{
			return EnumParser.CheckGlyph.Circle;
		}
		if (value == StringDecoder.cnxq(-1298009913))
		{
			return EnumParser.CheckGlyph.Cross;
		}
		if (value == StringDecoder.cnxq(-1297621525))
		{
			return EnumParser.CheckGlyph.Diamond;
		}
		if (value == StringDecoder.cnxq(-1298012501))
		{
			return EnumParser.CheckGlyph.Square;
		}
		if (value == StringDecoder.cnxq(-1297522368))
		{
			return EnumParser.CheckGlyph.Star;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Same two keys as ParseRoundedShape, which returns a different enum. Neither key matches
	/// those GetCornerStyleName formats with.
	/// </summary>
	internal static EnumParser.CornerStyle ParseCornerStyle(string value)
	{
		if (value == StringDecoder.cnxq(-1298012501))
		{
			return EnumParser.CornerStyle.Square;
		}
		if (value == StringDecoder.cnxq(-1298012449))
		{
			return EnumParser.CornerStyle.Round;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The Exit key is the one ParseScriptEventType maps to ScriptEventType.Exit.
	/// </summary>
	internal static EnumParser.ExitMode ParseExitMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297716731))
		{
			return EnumParser.ExitMode.Select;
		}
		if (value == StringDecoder.cnxq(-1297988142))
		{
			return EnumParser.ExitMode.Exit;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Four keys, each tied to one member. The chain follows declaration order, so the first key
	/// maps to value 0 and the last, OnEntry, to 3.
	/// </summary>
	internal static EnumParser.ValidationPolicy ParseValidationPolicy(string value)
	{
		if (value == StringDecoder.cnxq(-1297522353))
		{
			return EnumParser.ValidationPolicy.UserControl;
		}
		if (value == StringDecoder.cnxq(-1297805956))
		{
			return EnumParser.ValidationPolicy.Always;
		}
		if (value == StringDecoder.cnxq(-1297522339))
		{
			return EnumParser.ValidationPolicy.MultiSelect;
		}
		if (value == StringDecoder.cnxq(-1297522381))
		{
			return EnumParser.ValidationPolicy.OnEntry;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Accepts three keys in declaration order, ExportAndImport first. Unmatched input throws.
	/// </summary>
	internal static EnumParser.DataDirection ParseDataDirection(string value)
	{
		if (value == StringDecoder.cnxq(-1297522371))
		{
			return EnumParser.DataDirection.ExportAndImport;
		}
		if (value == StringDecoder.cnxq(-1297522409))
		{
			return EnumParser.DataDirection.ExportOnly;
		}
		if (value == StringDecoder.cnxq(-1297521948))
		{
			return EnumParser.DataDirection.ImportOnly;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Identical in keys and order to ParseCornerStyle, yielding RoundedShape.Square or
	/// RoundedShape.Round instead.
	/// </summary>
	internal static EnumParser.RoundedShape ParseRoundedShape(string value)
	{
		if (value == StringDecoder.cnxq(-1298012501))
		{
			return EnumParser.RoundedShape.Square;
		}
		if (value == StringDecoder.cnxq(-1298012449))
		{
			return EnumParser.RoundedShape.Round;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Nine keys in declaration order. For example, input matching cnxq(-1297521977) passes six
	/// failed tests and returns Lowered, value 7.
	/// </summary>
	internal static EnumParser.BorderStyle2 ParseBorderStyle(string value)
	{
		if (value == StringDecoder.cnxq(-1297759831))
		{
			return EnumParser.BorderStyle2.Solid;
		}
		if (value == StringDecoder.cnxq(-1297521931))
		{
			return EnumParser.BorderStyle2.DashDot;
		}
		if (value == StringDecoder.cnxq(-1297521967))
		{
			return EnumParser.BorderStyle2.DashDotDot;
		}
		if (value == StringDecoder.cnxq(-1297759780))
		{
			return EnumParser.BorderStyle2.Dashed;
		}
		if (value == StringDecoder.cnxq(-1297759789))
		{
			return EnumParser.BorderStyle2.Dotted;
		}
		if (value == StringDecoder.cnxq(-1298015773))
		{
			return EnumParser.BorderStyle2.Embossed;
		}
		if (value == StringDecoder.cnxq(-1297522010))
		{
			return EnumParser.BorderStyle2.Etched;
		}
		if (value == StringDecoder.cnxq(-1297521977))
		{
			return EnumParser.BorderStyle2.Lowered;
		}
		if (value == StringDecoder.cnxq(-1297521997))
		{
			return EnumParser.BorderStyle2.Raised;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Case-sensitive, and puts the rejected input in its exception. ParseToggleSetting uses the
	/// same three keys but ignores case and throws a fixed message.
	/// </summary>
	internal static EnumParser.ToggleMode ParseToggleMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297759926))
		{
			return EnumParser.ToggleMode.Auto;
		}
		if (value == StringDecoder.cnxq(-1297806279))
		{
			return EnumParser.ToggleMode.Off;
		}
		if (value == StringDecoder.cnxq(-1297806329))
		{
			return EnumParser.ToggleMode.On;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Host has its own key. None uses the shared key -1297766808.
	/// </summary>
	internal static EnumParser.HostAffinity ParseHostAffinity(string value)
	{
		if (value == StringDecoder.cnxq(-1298029526))
		{
			return EnumParser.HostAffinity.Host;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.HostAffinity.None;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Ignores case through IgnoreCaseComparison. value must not be null: calling Equals on a null
	/// reference throws NullReferenceException before any comparison is made. The chain follows
	/// declaration order, TopLeft first.
	/// </summary>
	internal static EnumParser.AnchorPosition ParseAnchorPosition(string value)
	{
		if (value.Equals(StringDecoder.cnxq(-1298100328), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.TopLeft;
		}
		if (value.Equals(StringDecoder.cnxq(-1297521988), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.BottomCenter;
		}
		if (value.Equals(StringDecoder.cnxq(-1298100363), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.BottomLeft;
		}
		if (value.Equals(StringDecoder.cnxq(-1298100406), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.BottomRight;
		}
		if (value.Equals(StringDecoder.cnxq(-1297522029), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.MiddleCenter;
		}
		if (value.Equals(StringDecoder.cnxq(-1297522074), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.MiddleLeft;
		}
		if (value.Equals(StringDecoder.cnxq(-1297522057), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.MiddleRight;
		}
		if (value.Equals(StringDecoder.cnxq(-1297522107), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.TopCenter;
		}
		if (value.Equals(StringDecoder.cnxq(-1298100374), IgnoreCaseComparison))
		{
			return EnumParser.AnchorPosition.TopRight;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Square and Round use the keys shared with ParseCornerStyle and ParseRoundedShape. Butt has a
	/// key used only here.
	/// </summary>
	internal static EnumParser.LineCap2 ParseLineCap(string value)
	{
		if (value == StringDecoder.cnxq(-1298012501))
		{
			return EnumParser.LineCap2.Square;
		}
		if (value == StringDecoder.cnxq(-1298012779))
		{
			return EnumParser.LineCap2.Butt;
		}
		if (value == StringDecoder.cnxq(-1298012449))
		{
			return EnumParser.LineCap2.Round;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The longest chain, with 27 keys for the 27 ScriptEventType members in declaration order.
	/// Input matching the last key runs all 27 comparisons before returning ValidationState, value
	/// 26.
	/// </summary>
	internal static EnumParser.ScriptEventType ParseScriptEventType(string value)
	{
		if (value == StringDecoder.cnxq(-1298032263))
		{
			return EnumParser.ScriptEventType.Click;
		}
		if (value == StringDecoder.cnxq(-1298032276))
		{
			return EnumParser.ScriptEventType.Change;
		}
		if (value == StringDecoder.cnxq(-1297522131))
		{
			return EnumParser.ScriptEventType.DocClose;
		}
		if (value == StringDecoder.cnxq(-1297522116))
		{
			return EnumParser.ScriptEventType.DocReady;
		}
		if (value == StringDecoder.cnxq(-1297522091))
		{
			return EnumParser.ScriptEventType.Enter;
		}
		// Same key as ExitMode.Exit in ParseExitMode.
		if (value == StringDecoder.cnxq(-1297988142))
		{
			return EnumParser.ScriptEventType.Exit;
		}
		if (value == StringDecoder.cnxq(-1298010383))
		{
			return EnumParser.ScriptEventType.Full;
		}
		if (value == StringDecoder.cnxq(-1297521717))
		{
			return EnumParser.ScriptEventType.IndexChange;
		}
		if (value == StringDecoder.cnxq(-1298077872))
		{
			return EnumParser.ScriptEventType.Initialize;
		}
		if (value == StringDecoder.cnxq(-1297521822))
		{
			return EnumParser.ScriptEventType.MouseDown;
		}
		if (value == StringDecoder.cnxq(-1297521745))
		{
			return EnumParser.ScriptEventType.MouseEnter;
		}
		if (value == StringDecoder.cnxq(-1297521806))
		{
			return EnumParser.ScriptEventType.MouseExit;
		}
		if (value == StringDecoder.cnxq(-1297521886))
		{
			return EnumParser.ScriptEventType.MouseUp;
		}
		if (value == StringDecoder.cnxq(-1297521703))
		{
			return EnumParser.ScriptEventType.PostExecute;
		}
		if (value == StringDecoder.cnxq(-1297522161))
		{
			return EnumParser.ScriptEventType.PostOpen;
		}
		if (value == StringDecoder.cnxq(-1297521854))
		{
			return EnumParser.ScriptEventType.PostPrint;
		}
		if (value == StringDecoder.cnxq(-1297522146))
		{
			return EnumParser.ScriptEventType.PostSave;
		}
		if (value == StringDecoder.cnxq(-1297521687))
		{
			return EnumParser.ScriptEventType.PostSign;
		}
		if (value == StringDecoder.cnxq(-1297521732))
		{
			return EnumParser.ScriptEventType.PostSubmit;
		}
		if (value == StringDecoder.cnxq(-1297521779))
		{
			return EnumParser.ScriptEventType.PreExecute;
		}
		if (value == StringDecoder.cnxq(-1297521876))
		{
			return EnumParser.ScriptEventType.PreOpen;
		}
		if (value == StringDecoder.cnxq(-1297521672))
		{
			return EnumParser.ScriptEventType.PrePrint;
		}
		if (value == StringDecoder.cnxq(-1297521858))
		{
			return EnumParser.ScriptEventType.PreSave;
		}
		if (value == StringDecoder.cnxq(-1297521912))
		{
			return EnumParser.ScriptEventType.PreSign;
		}
		if (value == StringDecoder.cnxq(-1297521838))
		{
			return EnumParser.ScriptEventType.PreSubmit;
		}
		if (value == StringDecoder.cnxq(-1297522143))
		{
			return EnumParser.ScriptEventType.Ready;
		}
		if (value == StringDecoder.cnxq(-1297521894))
		{
			return EnumParser.ScriptEventType.ValidationState;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Two accepted keys. Anything else throws with the input as message.
	/// </summary>
	internal static EnumParser.ReferenceScope ParseReferenceScope(string value)
	{
		if (value == StringDecoder.cnxq(-1297515284))
		{
			return EnumParser.ReferenceScope.RefOnly;
		}
		if (value == StringDecoder.cnxq(-1297515266))
		{
			return EnumParser.ReferenceScope.RefAndDescendents;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Open reuses the key ParsePanelState maps to PanelState.Open. The other three keys are
	/// specific to this parser.
	/// </summary>
	internal static EnumParser.AccessLevel ParseAccessLevel(string value)
	{
		if (value == StringDecoder.cnxq(-1298029958))
		{
			return EnumParser.AccessLevel.Open;
		}
		if (value == StringDecoder.cnxq(-1297515306))
		{
			return EnumParser.AccessLevel.NonInteractive;
		}
		if (value == StringDecoder.cnxq(-1297515349))
		{
			return EnumParser.AccessLevel.Protected;
		}
		if (value == StringDecoder.cnxq(-1298026187))
		{
			return EnumParser.AccessLevel.ReadOnly;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Position is tested first. The remaining five follow declaration order through TopBottom.
	/// </summary>
	internal static EnumParser.LayoutStrategy ParseLayoutStrategy(string value)
	{
		if (value == StringDecoder.cnxq(-1297753907))
		{
			return EnumParser.LayoutStrategy.Position;
		}
		if (value == StringDecoder.cnxq(-1297639959))
		{
			return EnumParser.LayoutStrategy.LeftRightTopBottom;
		}
		if (value == StringDecoder.cnxq(-1298007470))
		{
			return EnumParser.LayoutStrategy.RightLeftTopBottom;
		}
		if (value == StringDecoder.cnxq(-1298036774))
		{
			return EnumParser.LayoutStrategy.Row;
		}
		if (value == StringDecoder.cnxq(-1297799068))
		{
			return EnumParser.LayoutStrategy.Table;
		}
		if (value == StringDecoder.cnxq(-1298007458))
		{
			return EnumParser.LayoutStrategy.TopBottom;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Accepts only the shared None key and the Pair key.
	/// </summary>
	internal static EnumParser.PairingMode ParsePairingMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.PairingMode.None;
		}
		if (value == StringDecoder.cnxq(-1297515333))
		{
			return EnumParser.PairingMode.Pair;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The All key is the same one ParseInclusionMode maps to InclusionMode.All.
	/// </summary>
	internal static EnumParser.TextGranularity ParseTextGranularity(string value)
	{
		if (value == StringDecoder.cnxq(-1297737508))
		{
			return EnumParser.TextGranularity.All;
		}
		if (value == StringDecoder.cnxq(-1297123315))
		{
			return EnumParser.TextGranularity.Word;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Normal is matched by the same key that ParseFontWeight uses for FontWeight.Normal.
	/// </summary>
	internal static EnumParser.FontPosture ParseFontPosture(string value)
	{
		if (value == StringDecoder.cnxq(-1297806705))
		{
			return EnumParser.FontPosture.Normal;
		}
		if (value == StringDecoder.cnxq(-1297768431))
		{
			return EnumParser.FontPosture.Italic;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Shares the Normal key with ParseFontPosture. Bold has its own key.
	/// </summary>
	internal static EnumParser.FontWeight ParseFontWeight(string value)
	{
		if (value == StringDecoder.cnxq(-1297806705))
		{
			return EnumParser.FontWeight.Normal;
		}
		if (value == StringDecoder.cnxq(-1297768397))
		{
			return EnumParser.FontWeight.Bold;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Two keys. Link is tested before Embed.
	/// </summary>
	internal static EnumParser.ContentReference ParseContentReference(string value)
	{
		if (value == StringDecoder.cnxq(-1297797233))
		{
			return EnumParser.ContentReference.Link;
		}
		if (value == StringDecoder.cnxq(-1297713498))
		{
			return EnumParser.ContentReference.Embed;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The ContentArea and PageArea keys match ParsePageSelection's, so the same text yields
	/// members of different enums depending on which parser is called.
	/// </summary>
	internal static EnumParser.OverflowTarget ParseOverflowTarget(string value)
	{
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.OverflowTarget.None;
		}
		if (value == StringDecoder.cnxq(-1297521142))
		{
			return EnumParser.OverflowTarget.ContentArea;
		}
		if (value == StringDecoder.cnxq(-1297522241))
		{
			return EnumParser.OverflowTarget.PageArea;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// All sits between Include and Exclude in both the chain and the enum, so its value is 1.
	/// </summary>
	internal static EnumParser.InclusionMode ParseInclusionMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297515386))
		{
			return EnumParser.InclusionMode.Include;
		}
		if (value == StringDecoder.cnxq(-1297737508))
		{
			return EnumParser.InclusionMode.All;
		}
		if (value == StringDecoder.cnxq(-1297515376))
		{
			return EnumParser.InclusionMode.Exclude;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Same keys as ParseToggleMode but compared case-insensitively. value must not be null, since
	/// Equals is called on it.
	/// </summary>
	internal static EnumParser.ToggleSetting ParseToggleSetting(string value)
	{
		if (value.Equals(StringDecoder.cnxq(-1297759926), IgnoreCaseComparison))
		{
			return EnumParser.ToggleSetting.Auto;
		}
		if (value.Equals(StringDecoder.cnxq(-1297806279), IgnoreCaseComparison))
		{
			return EnumParser.ToggleSetting.Off;
		}
		if (value.Equals(StringDecoder.cnxq(-1297806329), IgnoreCaseComparison))
		{
			return EnumParser.ToggleSetting.On;
		}
		// The message comes from a fixed key (-1297746905) shared with ParseTextAlignment and does
		// not include the rejected input.
		throw new ArgumentException(StringDecoder.cnxq(-1297746905));
	}

	/// <summary>
	/// The Any key is shared with ParseParityFilter and ParseOccurrenceSelector.
	/// </summary>
	internal static EnumParser.BlankCondition ParseBlankCondition(string value)
	{
		if (value == StringDecoder.cnxq(-1297787095))
		{
			return EnumParser.BlankCondition.Any;
		}
		if (value == StringDecoder.cnxq(-1297662361))
		{
			return EnumParser.BlankCondition.Blank;
		}
		if (value == StringDecoder.cnxq(-1297515422))
		{
			return EnumParser.BlankCondition.NotBlank;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Any uses the shared Any key and Even the key ParsePageSide uses. Odd has a key of its own.
	/// </summary>
	internal static EnumParser.ParityFilter ParseParityFilter(string value)
	{
		if (value == StringDecoder.cnxq(-1297787095))
		{
			return EnumParser.ParityFilter.Any;
		}
		if (value == StringDecoder.cnxq(-1297744900))
		{
			return EnumParser.ParityFilter.Even;
		}
		if (value == StringDecoder.cnxq(-1297744906))
		{
			return EnumParser.ParityFilter.Odd;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// First uses the same key as NavigationDirection.First in ParseNavigationDirection. Any uses
	/// the shared Any key.
	/// </summary>
	internal static EnumParser.OccurrenceSelector ParseOccurrenceSelector(string value)
	{
		if (value == StringDecoder.cnxq(-1297787095))
		{
			return EnumParser.OccurrenceSelector.Any;
		}
		if (value == StringDecoder.cnxq(-1297756135))
		{
			return EnumParser.OccurrenceSelector.First;
		}
		if (value == StringDecoder.cnxq(-1297784939))
		{
			return EnumParser.OccurrenceSelector.Last;
		}
		if (value == StringDecoder.cnxq(-1298102895))
		{
			return EnumParser.OccurrenceSelector.Only;
		}
		if (value == StringDecoder.cnxq(-1297755675))
		{
			return EnumParser.OccurrenceSelector.Rest;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Three keys in declaration order. Unmatched input throws ArgumentException with the input as
	/// message.
	/// </summary>
	internal static EnumParser.PaginationMode ParsePaginationMode(string value)
	{
		if (value == StringDecoder.cnxq(-1297515411))
		{
			return EnumParser.PaginationMode.OrderedOccurrence;
		}
		if (value == StringDecoder.cnxq(-1297515451))
		{
			return EnumParser.PaginationMode.DuplexPaginated;
		}
		if (value == StringDecoder.cnxq(-1297515425))
		{
			return EnumParser.PaginationMode.SimplexPaginated;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Case-insensitive, and throws the fixed message shared with ParseToggleSetting. It never
	/// returns TextAlignment.Default: no key maps to it, so Default can only come from code that
	/// assigns it directly.
	/// </summary>
	internal static EnumParser.TextAlignment ParseTextAlignment(string value)
	{
		if (value.Equals(StringDecoder.cnxq(-1297752514), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.Left;
		}
		if (value.Equals(StringDecoder.cnxq(-1297747609), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.Center;
		}
		if (value.Equals(StringDecoder.cnxq(-1297760841), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.Justify;
		}
		if (value.Equals(StringDecoder.cnxq(-1297268138), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.JustifyAll;
		}
		if (value.Equals(StringDecoder.cnxq(-1297268185), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.Radix;
		}
		if (value.Equals(StringDecoder.cnxq(-1297746182), IgnoreCaseComparison))
		{
			return EnumParser.TextAlignment.Right;
		}
		throw new ArgumentException(StringDecoder.cnxq(-1297746905));
	}

	/// <summary>
	/// Case-insensitive, and value must not be null. The Top and Bottom keys are those
	/// ParseCaptionSide uses. VerticalAlignment2.Default is never returned.
	/// </summary>
	internal static EnumParser.VerticalAlignment2 ParseVerticalAlignment(string value)
	{
		if (value.Equals(StringDecoder.cnxq(-1297768241), IgnoreCaseComparison))
		{
			return EnumParser.VerticalAlignment2.Top;
		}
		if (value.Equals(StringDecoder.cnxq(-1297746199), IgnoreCaseComparison))
		{
			return EnumParser.VerticalAlignment2.Bottom;
		}
		if (value.Equals(StringDecoder.cnxq(-1297785755), IgnoreCaseComparison))
		{
			return EnumParser.VerticalAlignment2.Middle;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Six keys in declaration order, CrossHatch first and Horizontal last (value 5).
	/// </summary>
	internal static EnumParser.HatchPattern ParseHatchPattern(string value)
	{
		if (value == StringDecoder.cnxq(-1297515466))
		{
			return EnumParser.HatchPattern.CrossHatch;
		}
		if (value == StringDecoder.cnxq(-1297515513))
		{
			return EnumParser.HatchPattern.CrossDiagonal;
		}
		if (value == StringDecoder.cnxq(-1297515493))
		{
			return EnumParser.HatchPattern.DiagonalLeft;
		}
		if (value == StringDecoder.cnxq(-1297515026))
		{
			return EnumParser.HatchPattern.DiagonalRight;
		}
		if (value == StringDecoder.cnxq(-1297799120))
		{
			return EnumParser.HatchPattern.Vertical;
		}
		if (value == StringDecoder.cnxq(-1297799165))
		{
			return EnumParser.HatchPattern.Horizontal;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Two keys. ToEdge maps to value 0 and ToCenter to 1.
	/// </summary>
	internal static EnumParser.AlignmentTarget ParseAlignmentTarget(string value)
	{
		if (value == StringDecoder.cnxq(-1297515070))
		{
			return EnumParser.AlignmentTarget.ToEdge;
		}
		if (value == StringDecoder.cnxq(-1297515057))
		{
			return EnumParser.AlignmentTarget.ToCenter;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Sign, Clear and Verify each have their own key. Unmatched input throws.
	/// </summary>
	internal static EnumParser.SignatureAction ParseSignatureAction(string value)
	{
		if (value == StringDecoder.cnxq(-1297515042))
		{
			return EnumParser.SignatureAction.Sign;
		}
		if (value == StringDecoder.cnxq(-1297746462))
		{
			return EnumParser.SignatureAction.Clear;
		}
		if (value == StringDecoder.cnxq(-1297515099))
		{
			return EnumParser.SignatureAction.Verify;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Manual is tested first. Auto uses the shared Auto key.
	/// </summary>
	internal static EnumParser.HyphenationMode ParseHyphenationMode(string value)
	{
		if (value == StringDecoder.cnxq(-1298008919))
		{
			return EnumParser.HyphenationMode.Manual;
		}
		if (value == StringDecoder.cnxq(-1297759926))
		{
			return EnumParser.HyphenationMode.Auto;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// The Name key is also used by ParseAccessibleTextSource for its Name member.
	/// </summary>
	internal static EnumParser.NameOption ParseNameOption(string value)
	{
		if (value == StringDecoder.cnxq(-1297765068))
		{
			return EnumParser.NameOption.Name;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.NameOption.None;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Three keys in declaration order. Ordered maps to value 0.
	/// </summary>
	internal static EnumParser.ItemGrouping ParseItemGrouping(string value)
	{
		if (value == StringDecoder.cnxq(-1297515082))
		{
			return EnumParser.ItemGrouping.Ordered;
		}
		if (value == StringDecoder.cnxq(-1297515136))
		{
			return EnumParser.ItemGrouping.Choice;
		}
		if (value == StringDecoder.cnxq(-1297515123))
		{
			return EnumParser.ItemGrouping.Unordered;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Six keys. The chain follows declaration order, so Xml, the last test, maps to value 5.
	/// </summary>
	internal static EnumParser.SubmitFormat ParseSubmitFormat(string value)
	{
		if (value == StringDecoder.cnxq(-1297118013))
		{
			return EnumParser.SubmitFormat.Xdp;
		}
		if (value == StringDecoder.cnxq(-1297515107))
		{
			return EnumParser.SubmitFormat.Formdata;
		}
		if (value == StringDecoder.cnxq(-1297766266))
		{
			return EnumParser.SubmitFormat.Pdf;
		}
		if (value == StringDecoder.cnxq(-1297515156))
		{
			return EnumParser.SubmitFormat.Urlencoded;
		}
		if (value == StringDecoder.cnxq(-1297515139))
		{
			return EnumParser.SubmitFormat.Xfd;
		}
		if (value == StringDecoder.cnxq(-1297749808))
		{
			return EnumParser.SubmitFormat.Xml;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Seven keys. Left and Right are the shared keys also used by ParsePageSide and
	/// ParseCaptionSide, and First is shared with ParseOccurrenceSelector.
	/// </summary>
	internal static EnumParser.NavigationDirection ParseNavigationDirection(string value)
	{
		if (value == StringDecoder.cnxq(-1297797248))
		{
			return EnumParser.NavigationDirection.Next;
		}
		if (value == StringDecoder.cnxq(-1298008518))
		{
			return EnumParser.NavigationDirection.Back;
		}
		if (value == StringDecoder.cnxq(-1297515189))
		{
			return EnumParser.NavigationDirection.Down;
		}
		if (value == StringDecoder.cnxq(-1297756135))
		{
			return EnumParser.NavigationDirection.First;
		}
		if (value == StringDecoder.cnxq(-1297752514))
		{
			return EnumParser.NavigationDirection.Left;
		}
		if (value == StringDecoder.cnxq(-1297746182))
		{
			return EnumParser.NavigationDirection.Right;
		}
		if (value == StringDecoder.cnxq(-1297515178))
		{
			return EnumParser.NavigationDirection.Up;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Tests Warning, Disabled, Error in that order, matching the enum's declaration order rather
	/// than ParseValidationAction's. There is no Ignore key, so text ParseValidationAction accepts
	/// as Ignore throws here.
	/// </summary>
	internal static EnumParser.ValidationSeverity ParseValidationSeverity(string value)
	{
		if (value == StringDecoder.cnxq(-1297522314))
		{
			return EnumParser.ValidationSeverity.Warning;
		}
		if (value == StringDecoder.cnxq(-1298024483))
		{
			return EnumParser.ValidationSeverity.Disabled;
		}
		if (value == StringDecoder.cnxq(-1297716948))
		{
			return EnumParser.ValidationSeverity.Error;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Same keys and order as ParseObligationLevel.
	/// </summary>
	internal static EnumParser.RequirementLevel ParseRequirementLevel(string value)
	{
		if (value == StringDecoder.cnxq(-1298101515))
		{
			return EnumParser.RequirementLevel.Optional;
		}
		if (value == StringDecoder.cnxq(-1298101526))
		{
			return EnumParser.RequirementLevel.Required;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// None uses the shared key. Base64 and Package have their own keys.
	/// </summary>
	internal static EnumParser.TransferEncoding ParseTransferEncoding(string value)
	{
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.TransferEncoding.None;
		}
		if (value == StringDecoder.cnxq(-1297720582))
		{
			return EnumParser.TransferEncoding.Base64;
		}
		if (value == StringDecoder.cnxq(-1297795729))
		{
			return EnumParser.TransferEncoding.Package;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Import is tested before Remerge. Anything else throws.
	/// </summary>
	internal static EnumParser.MergeMode ParseMergeMode(string value)
	{
		if (value == StringDecoder.cnxq(-1298102921))
		{
			return EnumParser.MergeMode.Import;
		}
		if (value == StringDecoder.cnxq(-1297515169))
		{
			return EnumParser.MergeMode.Remerge;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Both sits between Client and Server, so its value is 1.
	/// </summary>
	internal static EnumParser.ExecutionSide ParseExecutionSide(string value)
	{
		if (value == StringDecoder.cnxq(-1297515223))
		{
			return EnumParser.ExecutionSide.Client;
		}
		if (value == StringDecoder.cnxq(-1298006674))
		{
			return EnumParser.ExecutionSide.Both;
		}
		if (value == StringDecoder.cnxq(-1297515206))
		{
			return EnumParser.ExecutionSide.Server;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// None uses the shared key and is tested fourth, after Height. For example, input matching
	/// cnxq(-1297753987) fails the first four tests and returns Width, value 4.
	/// </summary>
	internal static EnumParser.ImageScaling ParseImageScaling(string value)
	{
		if (value == StringDecoder.cnxq(-1297515257))
		{
			return EnumParser.ImageScaling.Fit;
		}
		if (value == StringDecoder.cnxq(-1297515251))
		{
			return EnumParser.ImageScaling.Actual;
		}
		if (value == StringDecoder.cnxq(-1297752531))
		{
			return EnumParser.ImageScaling.Height;
		}
		if (value == StringDecoder.cnxq(-1297766808))
		{
			return EnumParser.ImageScaling.None;
		}
		if (value == StringDecoder.cnxq(-1297753987))
		{
			return EnumParser.ImageScaling.Width;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Filler has value 0 and Author has value 1. Unmatched input throws.
	/// </summary>
	internal static EnumParser.CreatorRole ParseCreatorRole(string value)
	{
		if (value == StringDecoder.cnxq(-1297515234))
		{
			return EnumParser.CreatorRole.Filler;
		}
		if (value == StringDecoder.cnxq(-1297514773))
		{
			return EnumParser.CreatorRole.Author;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Two keys, Portrait before Landscape.
	/// </summary>
	internal static EnumParser.PageOrientation ParsePageOrientation(string value)
	{
		if (value == StringDecoder.cnxq(-1298015809))
		{
			return EnumParser.PageOrientation.Portrait;
		}
		if (value == StringDecoder.cnxq(-1298015858))
		{
			return EnumParser.PageOrientation.Landscape;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Name shares its key with ParseNameOption. Custom, Caption and ToolTip use keys of their own.
	/// </summary>
	internal static EnumParser.AccessibleTextSource ParseAccessibleTextSource(string value)
	{
		if (value == StringDecoder.cnxq(-1297934386))
		{
			return EnumParser.AccessibleTextSource.Custom;
		}
		if (value == StringDecoder.cnxq(-1298037454))
		{
			return EnumParser.AccessibleTextSource.Caption;
		}
		if (value == StringDecoder.cnxq(-1297765068))
		{
			return EnumParser.AccessibleTextSource.Name;
		}
		if (value == StringDecoder.cnxq(-1297514764))
		{
			return EnumParser.AccessibleTextSource.ToolTip;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Case-insensitive through IgnoreCaseComparison, so value must not be null. Four keys in
	/// declaration order.
	/// </summary>
	internal static EnumParser.ExpandDirection ParseExpandDirection(string value)
	{
		if (value.Equals(StringDecoder.cnxq(-1297514810), IgnoreCaseComparison))
		{
			return EnumParser.ExpandDirection.ToRight;
		}
		if (value.Equals(StringDecoder.cnxq(-1297514800), IgnoreCaseComparison))
		{
			return EnumParser.ExpandDirection.ToBottom;
		}
		if (value.Equals(StringDecoder.cnxq(-1297514845), IgnoreCaseComparison))
		{
			return EnumParser.ExpandDirection.ToLeft;
		}
		if (value.Equals(StringDecoder.cnxq(-1297514836), IgnoreCaseComparison))
		{
			return EnumParser.ExpandDirection.ToTop;
		}
		throw new ArgumentException(value);
	}

	/// <summary>
	/// Members take implicit integer values from 0 in declaration order, as do all enums below.
	/// Inserting or reordering members changes those numbers.
	/// </summary>
	internal enum ReferenceScope
	{
		RefOnly,
		RefAndDescendents
	}

	internal enum TransferEncoding
	{
		None,
		Base64,
		Package
	}

	internal enum BindingScope
	{
		Once,
		DataRef,
		Global,
		None
	}

	internal enum NavigationDirection
	{
		Next,
		Back,
		Down,
		First,
		Left,
		Right,
		Up
	}

	internal enum NameOption
	{
		Name,
		None
	}

	/// <summary>
	/// Default (value 6) has no key in ParseTextAlignment and so cannot result from parsing.
	/// </summary>
	internal enum TextAlignment
	{
		Left,
		Center,
		Justify,
		JustifyAll,
		Radix,
		Right,
		Default
	}

	/// <summary>
	/// _1mod10_1mod11 keeps its leading underscore because a C# identifier cannot start with a
	/// digit. Its value is 2.
	/// </summary>
	internal enum BarcodeChecksum
	{
		None,
		Mod10,
		_1mod10_1mod11,
		Mod10Double,
		Auto
	}

	internal enum FontPosture
	{
		Normal,
		Italic
	}

	internal enum CaptionPlacement
	{
		Below,
		Above,
		AboveEmbedded,
		BelowEmbedded,
		None
	}

	internal enum LayoutStrategy
	{
		Position,
		LeftRightTopBottom,
		RightLeftTopBottom,
		Row,
		Table,
		TopBottom
	}

	internal enum CaptionSide
	{
		Left,
		Bottom,
		Inline,
		Right,
		Top
	}

	internal enum PageSelection
	{
		Auto,
		ContentArea,
		PageArea,
		PageEven,
		PageOdd
	}

	internal enum ToggleMode
	{
		Auto,
		Off,
		On
	}

	internal enum DataDirection
	{
		ExportAndImport,
		ExportOnly,
		ImportOnly
	}

	/// <summary>
	/// Same three members as ToggleMode, but a separate type, so values cannot be passed between
	/// the two without a cast.
	/// </summary>
	internal enum ToggleSetting
	{
		Auto,
		Off,
		On
	}

	internal enum PageSide
	{
		Even,
		Left,
		Right
	}

	internal enum ButtonAppearance
	{
		Inverted,
		None,
		Outline,
		Push
	}

	internal enum ExpandDirection
	{
		ToRight,
		ToBottom,
		ToLeft,
		ToTop
	}

	internal enum BorderStyle2
	{
		Solid,
		DashDot,
		DashDotDot,
		Dashed,
		Dotted,
		Embossed,
		Etched,
		Lowered,
		Raised
	}

	internal enum PairingMode
	{
		None,
		Pair
	}

	internal enum RequirementLevel
	{
		Optional,
		Required
	}

	internal enum ExecutionSide
	{
		Client,
		Both,
		Server
	}

	internal enum PageOrientation
	{
		Portrait,
		Landscape
	}

	/// <summary>
	/// GetCornerStyleName treats every value other than Round, value 1, like Square.
	/// </summary>
	internal enum CornerStyle
	{
		Square,
		Round
	}

	internal enum ParityFilter
	{
		Any,
		Even,
		Odd
	}

	internal enum InclusionMode
	{
		Include,
		All,
		Exclude
	}

	internal enum ValidationAction
	{
		Disabled,
		Error,
		Ignore,
		Warning
	}

	internal enum FontWeight
	{
		Normal,
		Bold
	}

	internal enum AccessibleTextSource
	{
		Custom,
		Caption,
		Name,
		ToolTip
	}

	internal enum SignatureAction
	{
		Sign,
		Clear,
		Verify
	}

	internal enum CompressionMode2
	{
		None,
		FlateCompress
	}

	internal enum ValidationPolicy
	{
		UserControl,
		Always,
		MultiSelect,
		OnEntry
	}

	internal enum ImageScaling
	{
		Fit,
		Actual,
		Height,
		None,
		Width
	}

	internal enum SubmitFormat
	{
		Xdp,
		Formdata,
		Pdf,
		Urlencoded,
		Xfd,
		Xml
	}

	internal enum ExitMode
	{
		Select,
		Exit
	}

	internal enum TextGranularity
	{
		All,
		Word
	}

	internal enum HyphenationMode
	{
		Manual,
		Auto
	}

	internal enum BarcodeType
	{
		UsCarrier,
		InternationalCarrier,
		SecureSymbol,
		StandardSymbol
	}

	/// <summary>
	/// The 27 members match the 27 keys in ParseScriptEventType one to one, in the same order.
	/// </summary>
	internal enum ScriptEventType
	{
		Click,
		Change,
		DocClose,
		DocReady,
		Enter,
		Exit,
		Full,
		IndexChange,
		Initialize,
		MouseDown,
		MouseEnter,
		MouseExit,
		MouseUp,
		PostExecute,
		PostOpen,
		PostPrint,
		PostSave,
		PostSign,
		PostSubmit,
		PreExecute,
		PreOpen,
		PrePrint,
		PreSave,
		PreSign,
		PreSubmit,
		Ready,
		ValidationState
	}

	internal enum CreatorRole
	{
		Filler,
		Author
	}

	internal enum RoundedShape
	{
		Square,
		Round
	}

	internal enum HostAffinity
	{
		Host,
		None
	}

	internal enum LineCap2
	{
		Square,
		Butt,
		Round
	}

	/// <summary>
	/// Default (value 3) has no key in ParseVerticalAlignment and so cannot result from parsing.
	/// </summary>
	internal enum VerticalAlignment2
	{
		Top,
		Bottom,
		Middle,
		Default
	}

	internal enum AlignmentTarget
	{
		ToEdge,
		ToCenter
	}

	internal enum ObligationLevel
	{
		Optional,
		Required
	}

	/// <summary>
	/// Other (value 4) has no key. It is what ParsePresenceState returns for any unmatched input.
	/// </summary>
	internal enum PresenceState
	{
		Visible,
		Hidden,
		Inactive,
		Invisible,
		Other
	}

	internal enum ItemGrouping
	{
		Ordered,
		Choice,
		Unordered
	}

	internal enum OverflowTarget
	{
		None,
		ContentArea,
		PageArea
	}

	internal enum AnchorPosition
	{
		TopLeft,
		BottomCenter,
		BottomLeft,
		BottomRight,
		MiddleCenter,
		MiddleLeft,
		MiddleRight,
		TopCenter,
		TopRight
	}

	internal enum AccessLevel
	{
		Open,
		NonInteractive,
		Protected,
		ReadOnly
	}

	/// <summary>
	/// Member order differs from ValidationAction: here Warning is 0, whereas
	/// ValidationAction.Warning is 3.
	/// </summary>
	internal enum ValidationSeverity
	{
		Warning,
		Disabled,
		Error
	}

	/// <summary>
	/// Each of the seven members has a string in GetGlyphName and a key in ParseCheckGlyph. Default
	/// is also GetGlyphName's fallback for undefined values.
	/// </summary>
	internal enum CheckGlyph
	{
		Default,
		Check,
		Circle,
		Cross,
		Diamond,
		Square,
		Star
	}

	internal enum MergeMode
	{
		Import,
		Remerge
	}

	internal enum BlankCondition
	{
		Any,
		Blank,
		NotBlank
	}

	internal enum PaginationMode
	{
		OrderedOccurrence,
		DuplexPaginated,
		SimplexPaginated
	}

	internal enum PanelState
	{
		Close,
		Open
	}

	internal enum ContentReference
	{
		Link,
		Embed
	}

	internal enum OccurrenceSelector
	{
		Any,
		First,
		Last,
		Only,
		Rest
	}

	internal enum HatchPattern
	{
		CrossHatch,
		CrossDiagonal,
		DiagonalLeft,
		DiagonalRight,
		Vertical,
		Horizontal
	}
}
