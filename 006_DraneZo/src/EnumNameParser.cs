/*
 * Turns attribute-style strings into the enum values nested at the bottom of this class, and turns
 * two of those enums back into strings. Every candidate string comes from StringDecoder2.GetString
 * with an integer key, and GetString is called at every check, so a value that matches nothing
 * costs one call per candidate. Many keys are shared between parsers, so one spelling selects the
 * like-named member of several enums. Each Parse method tests its candidates top to bottom,
 * returns on the first equal string, and throws ArgumentException if none match;
 * ParseElementVisibility is the exception and falls back to Other. Most parsers compare ordinally
 * and case-sensitively, while five ignore letter case through the shared comparison field.
 */
using System;

/// <summary>
/// Has no instance fields; every method shown is static, so callers use it without creating an
/// instance.
/// </summary>
internal sealed class EnumNameParser
{
    /// <summary>
    /// Read on every call by ParseAnchorPosition, ParseHyphenationMode, ParseTextAlignment,
    /// ParseVerticalAlignment and ParseExpandDirection. The field is static and not readonly, so
    /// assigning it changes how all five match for every caller at once. With
    /// InvariantCultureIgnoreCase, a value that differs from a candidate only in letter case counts
    /// as equal.
    /// </summary>
    private static StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;

    /// <summary>
    /// The string == operator is ordinal and case-sensitive, and it returns false rather than
    /// throwing when value is null, so a null input falls through to the final throw. The Even key
    /// is also used by ParsePageParity. The Left and Right keys are also used by ParseEdgeSide,
    /// ParseTextAlignment and ParseNavigationDirection, so the same text yields the like-named
    /// member whichever of these is called.
    /// </summary>
    internal static PageSide ParsePageSide(string value)
    {
        if (value == StringDecoder2.GetString(1580716565))
        {
            return PageSide.Even;
        }
        if (value == StringDecoder2.GetString(1580725851))
        {
            return PageSide.Left;
        }
        if (value == StringDecoder2.GetString(1580719903))
        {
            return PageSide.Right;
        }
        // The rejected input becomes the exception message, so it appears in logs or error text
        // that show the message.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The None key here is the one that ParseCompressionMode, ParseScriptPlacement,
    /// ParseBindingScope, ParseButtonAppearance, ParseHostKind, ParseCheckPairing, ParseClipArea,
    /// ParseItemNaming, ParseEncodingKind and ParseImageScaling also test. The Auto key is shared
    /// with ParsePageRegion, ParseToggleState, ParseRotationMode and ParseHyphenationMode. Only
    /// this method uses the three keys in between.
    /// </summary>
    internal static ChecksumScheme ParseChecksumScheme(string value)
    {
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ChecksumScheme.None;
        }
        if (value == StringDecoder2.GetString(1580917703))
        {
            return ChecksumScheme.Mod10;
        }
        if (value == StringDecoder2.GetString(1580917722))
        {
            // The member name _1mod10_1mod11 is used as declared in the enum below.
            return ChecksumScheme._1mod10_1mod11;
        }
        if (value == StringDecoder2.GetString(1580917734))
        {
            return ChecksumScheme.Mod10Variant2;
        }
        if (value == StringDecoder2.GetString(1580722351))
        {
            return ChecksumScheme.Auto;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Accepts exactly two spellings, compared case-sensitively. Anything else, including null,
    /// ends in ArgumentException carrying the value.
    /// </summary>
    internal static CompressionMode2 ParseCompressionMode(string value)
    {
        if (value == StringDecoder2.GetString(1580699529))
        {
            return CompressionMode2.None;
        }
        if (value == StringDecoder2.GetString(1580917749))
        {
            return CompressionMode2.FlateCompress;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is checked last here but first in ParseChecksumScheme. Every branch returns at once, so
    /// the order of checks only affects the result if two keys return equal text.
    /// </summary>
    internal static ScriptPlacement ParseScriptPlacement(string value)
    {
        if (value == StringDecoder2.GetString(1580457661))
        {
            return ScriptPlacement.Below;
        }
        if (value == StringDecoder2.GetString(1580457649))
        {
            return ScriptPlacement.Above;
        }
        if (value == StringDecoder2.GetString(1580917633))
        {
            return ScriptPlacement.AboveEmbedded;
        }
        if (value == StringDecoder2.GetString(1580917677))
        {
            return ScriptPlacement.BelowEmbedded;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ScriptPlacement.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// All four keys are used only by this method. Matching is case-sensitive, so a spelling that
    /// differs only in letter case throws with that spelling as the message.
    /// </summary>
    internal static PostalSymbolKind ParsePostalSymbolKind(string value)
    {
        if (value == StringDecoder2.GetString(1580917689))
        {
            return PostalSymbolKind.UsCarrier;
        }
        if (value == StringDecoder2.GetString(1580917321))
        {
            return PostalSymbolKind.InternationalCarrier;
        }
        if (value == StringDecoder2.GetString(1580917330))
        {
            return PostalSymbolKind.SecureSymbol;
        }
        if (value == StringDecoder2.GetString(1580917375))
        {
            return PostalSymbolKind.StandardSymbol;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Once, DataRef and Global have keys of their own, and None uses the shared None key. None is
    /// tested last, so a None input makes four GetString calls before it returns.
    /// </summary>
    internal static BindingScope ParseBindingScope(string value)
    {
        if (value == StringDecoder2.GetString(1580410610))
        {
            return BindingScope.Once;
        }
        if (value == StringDecoder2.GetString(1581031266))
        {
            return BindingScope.DataRef;
        }
        if (value == StringDecoder2.GetString(1580225143))
        {
            return BindingScope.Global;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return BindingScope.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Open key is the same one ParseDocumentPermission tests for DocumentPermission.Open.
    /// </summary>
    internal static OpenState ParseOpenState(string value)
    {
        if (value == StringDecoder2.GetString(1580917258))
        {
            return OpenState.Close;
        }
        if (value == StringDecoder2.GetString(1580440014))
        {
            return OpenState.Open;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This is the only parser here that never throws. Any unmatched string, and null too because
    /// == tolerates it, yields Other. A caller therefore cannot tell an unknown spelling from a
    /// missing one by catching an exception.
    /// </summary>
    internal static ElementVisibility ParseElementVisibility(string value)
    {
        if (value == StringDecoder2.GetString(1580579277))
        {
            return ElementVisibility.Visible;
        }
        if (value == StringDecoder2.GetString(1580664456))
        {
            return ElementVisibility.Hidden;
        }
        if (value == StringDecoder2.GetString(1580917278))
        {
            return ElementVisibility.Inactive;
        }
        if (value == StringDecoder2.GetString(1581218121))
        {
            return ElementVisibility.Invisible;
        }
        // Other is the catch-all. Any spelling added later needs its branch above this return, or
        // it will map to Other without any error.
        return ElementVisibility.Other;
    }

    /// <summary>
    /// The Auto key is shared with the other Auto parsers. The ContentArea and PageArea keys are
    /// the ones ParseClipArea uses, and PageEven and PageOdd have keys of their own.
    /// </summary>
    internal static PageRegion ParsePageRegion(string value)
    {
        if (value == StringDecoder2.GetString(1580722351))
        {
            return PageRegion.Auto;
        }
        if (value == StringDecoder2.GetString(1580917171))
        {
            return PageRegion.ContentArea;
        }
        if (value == StringDecoder2.GetString(1580917295))
        {
            return PageRegion.PageArea;
        }
        if (value == StringDecoder2.GetString(1580917308))
        {
            return PageRegion.PageEven;
        }
        if (value == StringDecoder2.GetString(1580917453))
        {
            return PageRegion.PageOdd;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Compared case-sensitively. None shares the common None key, and the other three spellings
    /// are accepted only by this method.
    /// </summary>
    internal static ButtonAppearance ParseButtonAppearance(string value)
    {
        if (value == StringDecoder2.GetString(1580916778))
        {
            return ButtonAppearance.Inverted;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ButtonAppearance.None;
        }
        if (value == StringDecoder2.GetString(1580674504))
        {
            return ButtonAppearance.Outline;
        }
        if (value == StringDecoder2.GetString(1580917443))
        {
            return ButtonAppearance.Push;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Disabled, Error and Warning keys are the same ones ParseDiagnosticLevel uses. Ignore has
    /// no counterpart there, so the Ignore spelling returns ErrorHandling.Ignore here but throws in
    /// ParseDiagnosticLevel.
    /// </summary>
    internal static ErrorHandling ParseErrorHandling(string value)
    {
        if (value == StringDecoder2.GetString(1580461153))
        {
            return ErrorHandling.Disabled;
        }
        if (value == StringDecoder2.GetString(1580488331))
        {
            return ErrorHandling.Error;
        }
        if (value == StringDecoder2.GetString(1580694411))
        {
            return ErrorHandling.Ignore;
        }
        if (value == StringDecoder2.GetString(1580917460))
        {
            return ErrorHandling.Warning;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Top and Bottom keys are shared with ParseVerticalAlignment, and Left and Right with
    /// ParsePageSide and others. This method compares case-sensitively and ParseVerticalAlignment
    /// does not, so a spelling of the bottom text in different letter case is accepted there and
    /// throws here.
    /// </summary>
    internal static EdgeSide ParseEdgeSide(string value)
    {
        if (value == StringDecoder2.GetString(1580725851))
        {
            return EdgeSide.Left;
        }
        if (value == StringDecoder2.GetString(1580719880))
        {
            return EdgeSide.Bottom;
        }
        if (value == StringDecoder2.GetString(1580698015))
        {
            return EdgeSide.Inline;
        }
        if (value == StringDecoder2.GetString(1580719903))
        {
            return EdgeSide.Right;
        }
        if (value == StringDecoder2.GetString(1580697898))
        {
            return EdgeSide.Top;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same two keys, in the same order, as ParseElementRequirement. The two methods
    /// differ only in which enum they return.
    /// </summary>
    internal static FieldRequirement ParseFieldRequirement(string value)
    {
        if (value == StringDecoder2.GetString(1580381077))
        {
            return FieldRequirement.Optional;
        }
        if (value == StringDecoder2.GetString(1580381060))
        {
            return FieldRequirement.Required;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Converts the other way, from a glyph to its string. The Default case and the default branch
    /// use the same key, so an undefined number cast to CheckboxGlyph formats like Default instead
    /// of throwing. The keys returned here differ from the ones ParseCheckboxGlyph compares
    /// against: Default is 1580712385 here and 1580708682 there. This code alone therefore does not
    /// show that a formatted name parses back to the same glyph.
    /// </summary>
    internal static string FormatName(CheckboxGlyph value)
    {
        switch (value)
        {
            case CheckboxGlyph.Default:
                {
                    return StringDecoder2.GetString(1580712385);
                }
            case CheckboxGlyph.Check:
                {
                    return StringDecoder2.GetString(1581166360);
                }
            case CheckboxGlyph.Circle:
                {
                    return StringDecoder2.GetString(1581219245);
                }
            case CheckboxGlyph.Cross:
                {
                    return StringDecoder2.GetString(1581166380);
                }
            case CheckboxGlyph.Diamond:
                {
                    return StringDecoder2.GetString(1581206348);
                }
            case CheckboxGlyph.Square:
                {
                    // This is the same key that FormatName(ShapeKind) returns for every shape
                    // other than Round.
                    return StringDecoder2.GetString(1580251172);
                }
            case CheckboxGlyph.Star:
                {
                    return StringDecoder2.GetString(1581166368);
                }
            // Catches values outside the seven declared members, such as (CheckboxGlyph)42, and
            // gives them the Default text.
            default:
                {
                    return StringDecoder2.GetString(1580712385);
                }
        }
    }

    /// <summary>
    /// A two-way choice: Round gets its own key, and every other value, whether Square or an
    /// undefined cast, gets the key also returned for CheckboxGlyph.Square. These keys are not the
    /// ones ParseShapeKind tests.
    /// </summary>
    internal static string FormatName(ShapeKind value)
    {
        if (value == ShapeKind.Round)
        {
            return StringDecoder2.GetString(1580336104);
        }
        return StringDecoder2.GetString(1580251172);
    }

    /// <summary>
    /// Checks seven candidates in enum declaration order. The Square key is shared with
    /// ParseShapeKind, ParseBorderCorner and ParseLineCap, so one spelling yields Square in all
    /// four parsers.
    /// </summary>
    internal static CheckboxGlyph ParseCheckboxGlyph(string value)
    {
        if (value == StringDecoder2.GetString(1580708682))
        {
            return CheckboxGlyph.Default;
        }
        if (value == StringDecoder2.GetString(1580411675))
        {
            return CheckboxGlyph.Check;
        }
        if (value == StringDecoder2.GetString(1580584386))
        {
            return CheckboxGlyph.Circle;
        }
        if (value == StringDecoder2.GetString(1580412797))
        {
            return CheckboxGlyph.Cross;
        }
        if (value == StringDecoder2.GetString(1580596302))
        {
            return CheckboxGlyph.Diamond;
        }
        if (value == StringDecoder2.GetString(1580454560))
        {
            return CheckboxGlyph.Square;
        }
        if (value == StringDecoder2.GetString(1580917482))
        {
            return CheckboxGlyph.Star;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same Square and Round keys as ParseBorderCorner. ParseLineCap also uses them, with
    /// Butt checked between the two.
    /// </summary>
    internal static ShapeKind ParseShapeKind(string value)
    {
        if (value == StringDecoder2.GetString(1580454560))
        {
            return ShapeKind.Square;
        }
        if (value == StringDecoder2.GetString(1580454572))
        {
            return ShapeKind.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Exit key is the one ParseScriptEventKind tests for ScriptEventKind.Exit. The Select key
    /// is used only here.
    /// </summary>
    internal static ActionTrigger ParseActionTrigger(string value)
    {
        if (value == StringDecoder2.GetString(1580487058))
        {
            return ActionTrigger.Select;
        }
        if (value == StringDecoder2.GetString(1580221381))
        {
            return ActionTrigger.Exit;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The four keys are used only by this method. A value matching OnEntry is found only after
    /// three failed comparisons.
    /// </summary>
    internal static CalculationTrigger ParseCalculationTrigger(string value)
    {
        if (value == StringDecoder2.GetString(1580917503))
        {
            return CalculationTrigger.UserControl;
        }
        if (value == StringDecoder2.GetString(1580672149))
        {
            return CalculationTrigger.Always;
        }
        if (value == StringDecoder2.GetString(1580917385))
        {
            return CalculationTrigger.MultiSelect;
        }
        if (value == StringDecoder2.GetString(1580917403))
        {
            return CalculationTrigger.OnEntry;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Each of the three keys is used only by this method. Matching is case-sensitive, and anything
    /// else throws with the value as message.
    /// </summary>
    internal static DataExchangeMode ParseDataExchangeMode(string value)
    {
        if (value == StringDecoder2.GetString(1580917417))
        {
            return DataExchangeMode.ExportAndImport;
        }
        if (value == StringDecoder2.GetString(1580917431))
        {
            return DataExchangeMode.ExportOnly;
        }
        if (value == StringDecoder2.GetString(1580920134))
        {
            return DataExchangeMode.ImportOnly;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Gives the same answers as ParseShapeKind for the same input, but returns BorderCorner.
    /// </summary>
    internal static BorderCorner ParseBorderCorner(string value)
    {
        if (value == StringDecoder2.GetString(1580454560))
        {
            return BorderCorner.Square;
        }
        if (value == StringDecoder2.GetString(1580454572))
        {
            return BorderCorner.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Nine candidates, checked in enum order. A Raised input makes nine GetString calls before it
    /// returns, and an unknown value makes nine before the throw.
    /// </summary>
    internal static LineStyle ParseLineStyle(string value)
    {
        if (value == StringDecoder2.GetString(1580722376))
        {
            return LineStyle.Solid;
        }
        if (value == StringDecoder2.GetString(1580920145))
        {
            return LineStyle.DashDot;
        }
        if (value == StringDecoder2.GetString(1580920181))
        {
            return LineStyle.DashDotDot;
        }
        if (value == StringDecoder2.GetString(1580722229))
        {
            return LineStyle.Dashed;
        }
        if (value == StringDecoder2.GetString(1580722214))
        {
            return LineStyle.Dotted;
        }
        if (value == StringDecoder2.GetString(1580451806))
        {
            return LineStyle.Embossed;
        }
        if (value == StringDecoder2.GetString(1580920068))
        {
            return LineStyle.Etched;
        }
        if (value == StringDecoder2.GetString(1580920167))
        {
            return LineStyle.Lowered;
        }
        if (value == StringDecoder2.GetString(1580920091))
        {
            return LineStyle.Raised;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same Auto, Off and On keys as ParseHyphenationMode, but compares with ==. A
    /// spelling that differs from the Off text only in letter case returns HyphenationMode.Off
    /// there and throws here.
    /// </summary>
    internal static ToggleState ParseToggleState(string value)
    {
        if (value == StringDecoder2.GetString(1580722351))
        {
            return ToggleState.Auto;
        }
        if (value == StringDecoder2.GetString(1580672088))
        {
            return ToggleState.Off;
        }
        if (value == StringDecoder2.GetString(1580672082))
        {
            return ToggleState.On;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Host key is used only by this method, and None uses the shared None key.
    /// </summary>
    internal static HostKind ParseHostKind(string value)
    {
        if (value == StringDecoder2.GetString(1580438412))
        {
            return HostKind.Host;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return HostKind.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Compares with value.Equals and the shared comparison, so letter case is ignored. Unlike ==,
    /// calling Equals on a null value throws NullReferenceException before any ArgumentException.
    /// The checks follow the enum declaration order, not a top-to-bottom grid.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(StringDecoder2.GetString(1580380423), comparison))
        {
            return AnchorPosition.TopLeft;
        }
        if (value.Equals(StringDecoder2.GetString(1580920110), comparison))
        {
            return AnchorPosition.BottomCenter;
        }
        if (value.Equals(StringDecoder2.GetString(1580380458), comparison))
        {
            return AnchorPosition.BottomLeft;
        }
        if (value.Equals(StringDecoder2.GetString(1580380469), comparison))
        {
            return AnchorPosition.BottomRight;
        }
        if (value.Equals(StringDecoder2.GetString(1580920123), comparison))
        {
            return AnchorPosition.MiddleCenter;
        }
        if (value.Equals(StringDecoder2.GetString(1580920260), comparison))
        {
            return AnchorPosition.MiddleLeft;
        }
        if (value.Equals(StringDecoder2.GetString(1580920279), comparison))
        {
            return AnchorPosition.MiddleRight;
        }
        if (value.Equals(StringDecoder2.GetString(1580920289), comparison))
        {
            return AnchorPosition.TopCenter;
        }
        if (value.Equals(StringDecoder2.GetString(1580380437), comparison))
        {
            return AnchorPosition.TopRight;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Square and Round use the keys that ParseShapeKind uses, and Butt has its own key. As
    /// numbers, Round is 2 here but 1 in ShapeKind.
    /// </summary>
    internal static LineCap2 ParseLineCap(string value)
    {
        if (value == StringDecoder2.GetString(1580454560))
        {
            return LineCap2.Square;
        }
        if (value == StringDecoder2.GetString(1580454486))
        {
            return LineCap2.Butt;
        }
        if (value == StringDecoder2.GetString(1580454572))
        {
            return LineCap2.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Twenty-seven candidates, checked in enum order. ValidationState is reached only after 26
    /// failed comparisons, and an unknown name costs 27 GetString calls before the throw. The Exit
    /// key is shared with ParseActionTrigger.
    /// </summary>
    internal static ScriptEventKind ParseScriptEventKind(string value)
    {
        if (value == StringDecoder2.GetString(1580435064))
        {
            return ScriptEventKind.Click;
        }
        if (value == StringDecoder2.GetString(1580435045))
        {
            return ScriptEventKind.Change;
        }
        if (value == StringDecoder2.GetString(1580920217))
        {
            return ScriptEventKind.DocClose;
        }
        if (value == StringDecoder2.GetString(1580920238))
        {
            return ScriptEventKind.DocReady;
        }
        if (value == StringDecoder2.GetString(1580920305))
        {
            return ScriptEventKind.Enter;
        }
        if (value == StringDecoder2.GetString(1580221381))
        {
            return ScriptEventKind.Exit;
        }
        if (value == StringDecoder2.GetString(1580452602))
        {
            return ScriptEventKind.Full;
        }
        if (value == StringDecoder2.GetString(1580919907))
        {
            return ScriptEventKind.IndexChange;
        }
        if (value == StringDecoder2.GetString(1580390489))
        {
            return ScriptEventKind.Initialize;
        }
        if (value == StringDecoder2.GetString(1580920008))
        {
            return ScriptEventKind.MouseDown;
        }
        if (value == StringDecoder2.GetString(1580919839))
        {
            return ScriptEventKind.MouseEnter;
        }
        if (value == StringDecoder2.GetString(1580920024))
        {
            return ScriptEventKind.MouseExit;
        }
        if (value == StringDecoder2.GetString(1580919944))
        {
            return ScriptEventKind.MouseUp;
        }
        if (value == StringDecoder2.GetString(1580919821))
        {
            return ScriptEventKind.PostExecute;
        }
        if (value == StringDecoder2.GetString(1580920255))
        {
            return ScriptEventKind.PostOpen;
        }
        if (value == StringDecoder2.GetString(1580920040))
        {
            return ScriptEventKind.PostPrint;
        }
        if (value == StringDecoder2.GetString(1580919884))
        {
            return ScriptEventKind.PostSave;
        }
        if (value == StringDecoder2.GetString(1580919901))
        {
            return ScriptEventKind.PostSign;
        }
        if (value == StringDecoder2.GetString(1580919854))
        {
            return ScriptEventKind.PostSubmit;
        }
        if (value == StringDecoder2.GetString(1580919865))
        {
            return ScriptEventKind.PreExecute;
        }
        if (value == StringDecoder2.GetString(1580919966))
        {
            return ScriptEventKind.PreOpen;
        }
        if (value == StringDecoder2.GetString(1580919890))
        {
            return ScriptEventKind.PrePrint;
        }
        if (value == StringDecoder2.GetString(1580919980))
        {
            return ScriptEventKind.PreSave;
        }
        if (value == StringDecoder2.GetString(1580919970))
        {
            return ScriptEventKind.PreSign;
        }
        if (value == StringDecoder2.GetString(1580920056))
        {
            return ScriptEventKind.PreSubmit;
        }
        if (value == StringDecoder2.GetString(1580920197))
        {
            return ScriptEventKind.Ready;
        }
        if (value == StringDecoder2.GetString(1580919984))
        {
            return ScriptEventKind.ValidationState;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, compared case-sensitively. The member name RefAndDescendents is used as
    /// declared.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringDecoder2.GetString(1580920670))
        {
            return ReferenceScope.RefOnly;
        }
        if (value == StringDecoder2.GetString(1580920684))
        {
            return ReferenceScope.RefAndDescendents;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Open key is shared with ParseOpenState. NonInteractive, Protected and ReadOnly have keys
    /// of their own.
    /// </summary>
    internal static DocumentPermission ParseDocumentPermission(string value)
    {
        if (value == StringDecoder2.GetString(1580440014))
        {
            return DocumentPermission.Open;
        }
        if (value == StringDecoder2.GetString(1580920692))
        {
            return DocumentPermission.NonInteractive;
        }
        if (value == StringDecoder2.GetString(1580920579))
        {
            return DocumentPermission.Protected;
        }
        if (value == StringDecoder2.GetString(1580461732))
        {
            return DocumentPermission.ReadOnly;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six candidates, compared case-sensitively. Position is tested first, so it is the cheapest
    /// to match.
    /// </summary>
    internal static LayoutFlow ParseLayoutFlow(string value)
    {
        if (value == StringDecoder2.GetString(1580724516))
        {
            return LayoutFlow.Position;
        }
        if (value == StringDecoder2.GetString(1580578991))
        {
            return LayoutFlow.LeftRightTopBottom;
        }
        if (value == StringDecoder2.GetString(1580409301))
        {
            return LayoutFlow.RightLeftTopBottom;
        }
        if (value == StringDecoder2.GetString(1580689186))
        {
            return LayoutFlow.Row;
        }
        if (value == StringDecoder2.GetString(1580663181))
        {
            return LayoutFlow.Table;
        }
        if (value == StringDecoder2.GetString(1580409321))
        {
            return LayoutFlow.TopBottom;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Compared case-sensitively. None uses the shared None key, and the Pair key is used only
    /// here.
    /// </summary>
    internal static CheckPairing ParseCheckPairing(string value)
    {
        if (value == StringDecoder2.GetString(1580699529))
        {
            return CheckPairing.None;
        }
        if (value == StringDecoder2.GetString(1580920595))
        {
            return CheckPairing.Pair;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The All key is shared with ParseInclusionMode, so that text yields MatchScope.All or
    /// InclusionMode.All depending on which parser is called.
    /// </summary>
    internal static MatchScope ParseMatchScope(string value)
    {
        if (value == StringDecoder2.GetString(1580467970))
        {
            return MatchScope.All;
        }
        if (value == StringDecoder2.GetString(1581027995))
        {
            return MatchScope.Word;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Normal key is shared with ParseFontWeight. Which enum the same text produces depends
    /// only on which method is called.
    /// </summary>
    internal static FontStyle2 ParseFontStyle(string value)
    {
        if (value == StringDecoder2.GetString(1580671978))
        {
            return FontStyle2.Normal;
        }
        if (value == StringDecoder2.GetString(1580697696))
        {
            return FontStyle2.Italic;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Returns Normal through the key shared with ParseFontStyle. The Bold key is used only here.
    /// </summary>
    internal static FontWeight ParseFontWeight(string value)
    {
        if (value == StringDecoder2.GetString(1580671978))
        {
            return FontWeight.Normal;
        }
        if (value == StringDecoder2.GetString(1580697670))
        {
            return FontWeight.Bold;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, each with a key used only here. Anything else throws with the value as
    /// message.
    /// </summary>
    internal static ObjectLinkMode ParseObjectLinkMode(string value)
    {
        if (value == StringDecoder2.GetString(1580664554))
        {
            return ObjectLinkMode.Link;
        }
        if (value == StringDecoder2.GetString(1580442277))
        {
            return ObjectLinkMode.Embed;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Accepts None plus the ContentArea and PageArea keys of ParsePageRegion. The Auto, PageEven
    /// and PageOdd spellings that ParsePageRegion accepts throw here.
    /// </summary>
    internal static ClipArea ParseClipArea(string value)
    {
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ClipArea.None;
        }
        if (value == StringDecoder2.GetString(1580917171))
        {
            return ClipArea.ContentArea;
        }
        if (value == StringDecoder2.GetString(1580917295))
        {
            return ClipArea.PageArea;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The All key is shared with ParseMatchScope. Include is checked first, then All, then
    /// Exclude.
    /// </summary>
    internal static InclusionMode ParseInclusionMode(string value)
    {
        if (value == StringDecoder2.GetString(1580920612))
        {
            return InclusionMode.Include;
        }
        if (value == StringDecoder2.GetString(1580467970))
        {
            return InclusionMode.All;
        }
        if (value == StringDecoder2.GetString(1580920634))
        {
            return InclusionMode.Exclude;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Ignores letter case through the shared comparison, so a null value throws
    /// NullReferenceException on the first Equals. On a failed match the message comes from a fixed
    /// key shared with ParseTextAlignment rather than from value, so the rejected input does not
    /// appear in the exception.
    /// </summary>
    internal static HyphenationMode ParseHyphenationMode(string value)
    {
        if (value.Equals(StringDecoder2.GetString(1580722351), comparison))
        {
            return HyphenationMode.Auto;
        }
        if (value.Equals(StringDecoder2.GetString(1580672088), comparison))
        {
            return HyphenationMode.Off;
        }
        if (value.Equals(StringDecoder2.GetString(1580672082), comparison))
        {
            return HyphenationMode.On;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580719538));
    }

    /// <summary>
    /// The Any key is the one ParsePageParity and ParsePageSelection also test, so that text yields
    /// Any in all three.
    /// </summary>
    internal static EmptyCheck ParseEmptyCheck(string value)
    {
        if (value == StringDecoder2.GetString(1580680687))
        {
            return EmptyCheck.Any;
        }
        if (value == StringDecoder2.GetString(1580539698))
        {
            return EmptyCheck.Blank;
        }
        if (value == StringDecoder2.GetString(1580920776))
        {
            return EmptyCheck.NotBlank;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Any is shared with ParseEmptyCheck, and Even with ParsePageSide. The Odd key is used only
    /// here.
    /// </summary>
    internal static PageParity ParsePageParity(string value)
    {
        if (value == StringDecoder2.GetString(1580680687))
        {
            return PageParity.Any;
        }
        if (value == StringDecoder2.GetString(1580716565))
        {
            return PageParity.Even;
        }
        if (value == StringDecoder2.GetString(1580716547))
        {
            return PageParity.Odd;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Any is shared with the other Any parsers, and First with ParseNavigationDirection. Last,
    /// Only and Rest have keys of their own.
    /// </summary>
    internal static PageSelection ParsePageSelection(string value)
    {
        if (value == StringDecoder2.GetString(1580680687))
        {
            return PageSelection.Any;
        }
        if (value == StringDecoder2.GetString(1580726392))
        {
            return PageSelection.First;
        }
        if (value == StringDecoder2.GetString(1580694787))
        {
            return PageSelection.Last;
        }
        if (value == StringDecoder2.GetString(1580384140))
        {
            return PageSelection.Only;
        }
        if (value == StringDecoder2.GetString(1580726284))
        {
            return PageSelection.Rest;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Each of the three keys is used only by this method, and matching is case-sensitive.
    /// </summary>
    internal static PaginationMode ParsePaginationMode(string value)
    {
        if (value == StringDecoder2.GetString(1580920793))
        {
            return PaginationMode.OrderedOccurrence;
        }
        if (value == StringDecoder2.GetString(1580920801))
        {
            return PaginationMode.DuplexPaginated;
        }
        if (value == StringDecoder2.GetString(1580920719))
        {
            return PaginationMode.SimplexPaginated;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Ignores letter case, but its Left and Right keys are also used by case-sensitive parsers
    /// such as ParseEdgeSide, so the same input may pass here and throw there. It never returns
    /// TextAlignment.Default, and on failure it throws with the same fixed message key as
    /// ParseHyphenationMode.
    /// </summary>
    internal static TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(StringDecoder2.GetString(1580725851), comparison))
        {
            return TextAlignment.Left;
        }
        if (value.Equals(StringDecoder2.GetString(1580718322), comparison))
        {
            return TextAlignment.Center;
        }
        if (value.Equals(StringDecoder2.GetString(1580700866), comparison))
        {
            return TextAlignment.Justify;
        }
        if (value.Equals(StringDecoder2.GetString(1581165084), comparison))
        {
            return TextAlignment.JustifyAll;
        }
        if (value.Equals(StringDecoder2.GetString(1581165103), comparison))
        {
            return TextAlignment.Radix;
        }
        if (value.Equals(StringDecoder2.GetString(1580719903), comparison))
        {
            return TextAlignment.Right;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580719538));
    }

    /// <summary>
    /// Ignores letter case, and a null value throws NullReferenceException. It never returns
    /// VerticalAlignment2.Default, and unlike ParseTextAlignment it puts the rejected value in the
    /// exception message.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringDecoder2.GetString(1580697898), comparison))
        {
            return VerticalAlignment2.Top;
        }
        if (value.Equals(StringDecoder2.GetString(1580719880), comparison))
        {
            return VerticalAlignment2.Bottom;
        }
        if (value.Equals(StringDecoder2.GetString(1580691475), comparison))
        {
            return VerticalAlignment2.Middle;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six candidates with keys used only by this method. Horizontal, the last, is reached after
    /// five failed comparisons.
    /// </summary>
    internal static HatchPattern ParseHatchPattern(string value)
    {
        if (value == StringDecoder2.GetString(1580920724))
        {
            return HatchPattern.CrossHatch;
        }
        if (value == StringDecoder2.GetString(1580920743))
        {
            return HatchPattern.CrossDiagonal;
        }
        if (value == StringDecoder2.GetString(1580920755))
        {
            return HatchPattern.DiagonalLeft;
        }
        if (value == StringDecoder2.GetString(1580920412))
        {
            return HatchPattern.DiagonalRight;
        }
        if (value == StringDecoder2.GetString(1580662849))
        {
            return HatchPattern.Vertical;
        }
        if (value == StringDecoder2.GetString(1580662870))
        {
            return HatchPattern.Horizontal;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, compared case-sensitively.
    /// </summary>
    internal static AlignTarget ParseAlignTarget(string value)
    {
        if (value == StringDecoder2.GetString(1580920424))
        {
            return AlignTarget.ToEdge;
        }
        if (value == StringDecoder2.GetString(1580920447))
        {
            return AlignTarget.ToCenter;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Clear key is used only here, as are Sign and Verify. Anything else throws with the value
    /// as message.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringDecoder2.GetString(1580920332))
        {
            return SignatureAction.Sign;
        }
        if (value == StringDecoder2.GetString(1580719223))
        {
            return SignatureAction.Clear;
        }
        if (value == StringDecoder2.GetString(1580920321))
        {
            return SignatureAction.Verify;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Manual has its own key, and Auto uses the key shared with the other Auto parsers.
    /// </summary>
    internal static RotationMode ParseRotationMode(string value)
    {
        if (value == StringDecoder2.GetString(1580409614))
        {
            return RotationMode.Manual;
        }
        if (value == StringDecoder2.GetString(1580722351))
        {
            return RotationMode.Auto;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Name key is the one ParseLabelSource tests for LabelSource.Name, and None uses the
    /// shared None key.
    /// </summary>
    internal static ItemNaming ParseItemNaming(string value)
    {
        if (value == StringDecoder2.GetString(1580696750))
        {
            return ItemNaming.Name;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ItemNaming.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Three keys, each used only here, compared case-sensitively.
    /// </summary>
    internal static ChildOrdering ParseChildOrdering(string value)
    {
        if (value == StringDecoder2.GetString(1580920340))
        {
            return ChildOrdering.Ordered;
        }
        if (value == StringDecoder2.GetString(1580920362))
        {
            return ChildOrdering.Choice;
        }
        if (value == StringDecoder2.GetString(1580920377))
        {
            return ChildOrdering.Unordered;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six candidates. Of these, only the Xdp, Pdf and Xml keys are also not used elsewhere in this
    /// class, and all comparisons are case-sensitive.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringDecoder2.GetString(1581114286))
        {
            return SubmitFormat.Xdp;
        }
        if (value == StringDecoder2.GetString(1580920521))
        {
            return SubmitFormat.Formdata;
        }
        if (value == StringDecoder2.GetString(1580696019))
        {
            return SubmitFormat.Pdf;
        }
        if (value == StringDecoder2.GetString(1580920542))
        {
            return SubmitFormat.Urlencoded;
        }
        if (value == StringDecoder2.GetString(1580920553))
        {
            return SubmitFormat.Xfd;
        }
        if (value == StringDecoder2.GetString(1580712225))
        {
            return SubmitFormat.Xml;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The First key is shared with ParsePageSelection, and Left and Right with ParsePageSide and
    /// the edge and alignment parsers. Next, Back, Down and Up are used only here.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringDecoder2.GetString(1580664529))
        {
            return NavigationDirection.Next;
        }
        if (value == StringDecoder2.GetString(1580412317))
        {
            return NavigationDirection.Back;
        }
        if (value == StringDecoder2.GetString(1580920547))
        {
            return NavigationDirection.Down;
        }
        if (value == StringDecoder2.GetString(1580726392))
        {
            return NavigationDirection.First;
        }
        if (value == StringDecoder2.GetString(1580725851))
        {
            return NavigationDirection.Left;
        }
        if (value == StringDecoder2.GetString(1580719903))
        {
            return NavigationDirection.Right;
        }
        if (value == StringDecoder2.GetString(1580920564))
        {
            return NavigationDirection.Up;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same keys as ParseErrorHandling but tests Warning first. The order does not change
    /// any result as long as the three keys return different text.
    /// </summary>
    internal static DiagnosticLevel ParseDiagnosticLevel(string value)
    {
        if (value == StringDecoder2.GetString(1580917460))
        {
            return DiagnosticLevel.Warning;
        }
        if (value == StringDecoder2.GetString(1580461153))
        {
            return DiagnosticLevel.Disabled;
        }
        if (value == StringDecoder2.GetString(1580488331))
        {
            return DiagnosticLevel.Error;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Behaves exactly like ParseFieldRequirement, returning ElementRequirement instead.
    /// </summary>
    internal static ElementRequirement ParseElementRequirement(string value)
    {
        if (value == StringDecoder2.GetString(1580381077))
        {
            return ElementRequirement.Optional;
        }
        if (value == StringDecoder2.GetString(1580381060))
        {
            return ElementRequirement.Required;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None uses the shared None key, and Base64 and Package have keys of their own. Matching is
    /// case-sensitive.
    /// </summary>
    internal static EncodingKind ParseEncodingKind(string value)
    {
        if (value == StringDecoder2.GetString(1580699529))
        {
            return EncodingKind.None;
        }
        if (value == StringDecoder2.GetString(1580482909))
        {
            return EncodingKind.Base64;
        }
        if (value == StringDecoder2.GetString(1580670127))
        {
            return EncodingKind.Package;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, compared case-sensitively. Anything else throws with the value as message.
    /// </summary>
    internal static MergeMode ParseMergeMode(string value)
    {
        if (value == StringDecoder2.GetString(1580384174))
        {
            return MergeMode.Import;
        }
        if (value == StringDecoder2.GetString(1580920463))
        {
            return MergeMode.Remerge;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Three keys, each used only here. Client is tested first.
    /// </summary>
    internal static ExecutionSide ParseExecutionSide(string value)
    {
        if (value == StringDecoder2.GetString(1580920477))
        {
            return ExecutionSide.Client;
        }
        if (value == StringDecoder2.GetString(1580456450))
        {
            return ExecutionSide.Both;
        }
        if (value == StringDecoder2.GetString(1580920464))
        {
            return ExecutionSide.Server;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Five candidates. None uses the shared None key and is checked fourth, so a None input makes
    /// four GetString calls.
    /// </summary>
    internal static ImageScaling ParseImageScaling(string value)
    {
        if (value == StringDecoder2.GetString(1580920487))
        {
            return ImageScaling.Fit;
        }
        if (value == StringDecoder2.GetString(1580920505))
        {
            return ImageScaling.Actual;
        }
        if (value == StringDecoder2.GetString(1580725828))
        {
            return ImageScaling.Height;
        }
        if (value == StringDecoder2.GetString(1580699529))
        {
            return ImageScaling.None;
        }
        if (value == StringDecoder2.GetString(1580724628))
        {
            return ImageScaling.Width;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, each with a key used only here.
    /// </summary>
    internal static ContentRole ParseContentRole(string value)
    {
        if (value == StringDecoder2.GetString(1580919116))
        {
            return ContentRole.Filler;
        }
        if (value == StringDecoder2.GetString(1580945840))
        {
            return ContentRole.Author;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two spellings, compared case-sensitively.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringDecoder2.GetString(1580451746))
        {
            return PageOrientation.Portrait;
        }
        if (value == StringDecoder2.GetString(1580451763))
        {
            return PageOrientation.Landscape;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Name key is shared with ParseItemNaming, and Custom, Caption and ToolTip have keys of
    /// their own.
    /// </summary>
    internal static LabelSource ParseLabelSource(string value)
    {
        if (value == StringDecoder2.GetString(1580272608))
        {
            return LabelSource.Custom;
        }
        if (value == StringDecoder2.GetString(1580446265))
        {
            return LabelSource.Caption;
        }
        if (value == StringDecoder2.GetString(1580696750))
        {
            return LabelSource.Name;
        }
        if (value == StringDecoder2.GetString(1580919107))
        {
            return LabelSource.ToolTip;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Ignores letter case through the shared comparison, so a null value throws
    /// NullReferenceException. Otherwise an unmatched value throws ArgumentException carrying that
    /// value.
    /// </summary>
    internal static ExpandDirection ParseExpandDirection(string value)
    {
        if (value.Equals(StringDecoder2.GetString(1580919121), comparison))
        {
            return ExpandDirection.ToRight;
        }
        if (value.Equals(StringDecoder2.GetString(1580919143), comparison))
        {
            return ExpandDirection.ToBottom;
        }
        if (value.Equals(StringDecoder2.GetString(1580919156), comparison))
        {
            return ExpandDirection.ToLeft;
        }
        if (value.Equals(StringDecoder2.GetString(1580919051), comparison))
        {
            return ExpandDirection.ToTop;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None of these enums assigns explicit values, so each member's number is its declaration
    /// position starting at 0. Reordering or inserting members changes the numbers seen by any cast
    /// to or from int.
    /// </summary>
    internal enum ObjectLinkMode
    {
        Link,
        Embed
    }

    /// <summary>
    /// Other is 4 and is produced only by the fallback in ParseElementVisibility.
    /// default(ElementVisibility) is Visible.
    /// </summary>
    internal enum ElementVisibility
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other
    }

    /// <summary>
    /// None is 0 here, so default(CheckPairing) is None.
    /// </summary>
    internal enum CheckPairing
    {
        None,
        Pair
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

    internal enum ChildOrdering
    {
        Ordered,
        Choice,
        Unordered
    }

    /// <summary>
    /// The member names match ErrorHandling, but the numbering differs: Warning is 0 here and 3
    /// there. An int cast between the two enums would change the meaning.
    /// </summary>
    internal enum DiagnosticLevel
    {
        Warning,
        Disabled,
        Error
    }

    /// <summary>
    /// None is 3 here, so default(BindingScope) is Once, not None.
    /// </summary>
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

    /// <summary>
    /// None is 1 here, so default(ItemNaming) is Name.
    /// </summary>
    internal enum ItemNaming
    {
        Name,
        None
    }

    internal enum ContentRole
    {
        Filler,
        Author
    }

    internal enum PostalSymbolKind
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol
    }

    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents
    }

    /// <summary>
    /// Twenty-seven members, numbered Click = 0 through ValidationState = 26, in the same order
    /// ParseScriptEventKind checks them.
    /// </summary>
    internal enum ScriptEventKind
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

    /// <summary>
    /// Even is 0 here but 1 in PageParity, so equal names do not mean equal numbers.
    /// </summary>
    internal enum PageSide
    {
        Even,
        Left,
        Right
    }

    internal enum PaginationMode
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated
    }

    internal enum FontWeight
    {
        Normal,
        Bold
    }

    internal enum PageParity
    {
        Any,
        Even,
        Odd
    }

    /// <summary>
    /// Default is 3, and ParseVerticalAlignment never returns it. default(VerticalAlignment2) is
    /// Top, not Default.
    /// </summary>
    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        Default
    }

    internal enum LayoutFlow
    {
        Position,
        LeftRightTopBottom,
        RightLeftTopBottom,
        Row,
        Table,
        TopBottom
    }

    /// <summary>
    /// Numbered Auto 0, Off 1, On 2, the same as HyphenationMode, so an int cast between the two
    /// keeps the names aligned.
    /// </summary>
    internal enum ToggleState
    {
        Auto,
        Off,
        On
    }

    internal enum PageSelection
    {
        Any,
        First,
        Last,
        Only,
        Rest
    }

    internal enum LineStyle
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

    internal enum OpenState
    {
        Close,
        Open
    }

    /// <summary>
    /// Square is 0 and Round is 1, the same numbering as BorderCorner. FormatName(ShapeKind) treats
    /// every value other than Round like Square.
    /// </summary>
    internal enum ShapeKind
    {
        Square,
        Round
    }

    internal enum LabelSource
    {
        Custom,
        Caption,
        Name,
        ToolTip
    }

    internal enum AlignTarget
    {
        ToEdge,
        ToCenter
    }

    /// <summary>
    /// None is 1 here, so default(ButtonAppearance) is Inverted.
    /// </summary>
    internal enum ButtonAppearance
    {
        Inverted,
        None,
        Outline,
        Push
    }

    /// <summary>
    /// Default is 6, and ParseTextAlignment never returns it. default(TextAlignment) is Left.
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

    internal enum ExecutionSide
    {
        Client,
        Both,
        Server
    }

    /// <summary>
    /// Numbered in the order ParseAnchorPosition checks them, which is not grid order: TopLeft is
    /// 0, while TopCenter is 7 and TopRight is 8.
    /// </summary>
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

    internal enum EmptyCheck
    {
        Any,
        Blank,
        NotBlank
    }

    internal enum MatchScope
    {
        All,
        Word
    }

    /// <summary>
    /// Same layout as ElementRequirement: Optional is 0 and Required is 1.
    /// </summary>
    internal enum FieldRequirement
    {
        Optional,
        Required
    }

    /// <summary>
    /// None is 1 here, so default(HostKind) is Host.
    /// </summary>
    internal enum HostKind
    {
        Host,
        None
    }

    internal enum HyphenationMode
    {
        Auto,
        Off,
        On
    }

    internal enum ActionTrigger
    {
        Select,
        Exit
    }

    internal enum DataExchangeMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly
    }

    /// <summary>
    /// None is 0, so default(ChecksumScheme) is None. Auto is 4.
    /// </summary>
    internal enum ChecksumScheme
    {
        None,
        Mod10,
        _1mod10_1mod11,
        Mod10Variant2,
        Auto
    }

    internal enum InclusionMode
    {
        Include,
        All,
        Exclude
    }

    internal enum DocumentPermission
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly
    }

    internal enum ExpandDirection
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop
    }

    /// <summary>
    /// Default is 0, so default(CheckboxGlyph) reaches the Default case in FormatName. Star is 6,
    /// the last declared value.
    /// </summary>
    internal enum CheckboxGlyph
    {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star
    }

    internal enum RotationMode
    {
        Manual,
        Auto
    }

    /// <summary>
    /// None is 0, so default(ClipArea) is None.
    /// </summary>
    internal enum ClipArea
    {
        None,
        ContentArea,
        PageArea
    }

    internal enum FontStyle2
    {
        Normal,
        Italic
    }

    internal enum ElementRequirement
    {
        Optional,
        Required
    }

    /// <summary>
    /// Round is 2 here but 1 in ShapeKind and BorderCorner, even though all three parse from the
    /// same Round key.
    /// </summary>
    internal enum LineCap2
    {
        Square,
        Butt,
        Round
    }

    /// <summary>
    /// Ignore, at 2, is the member that DiagnosticLevel does not have.
    /// </summary>
    internal enum ErrorHandling
    {
        Disabled,
        Error,
        Ignore,
        Warning
    }

    internal enum MergeMode
    {
        Import,
        Remerge
    }

    /// <summary>
    /// None is 0, so default(EncodingKind) is None.
    /// </summary>
    internal enum EncodingKind
    {
        None,
        Base64,
        Package
    }

    internal enum PageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Auto is 0, so default(PageRegion) is Auto. ContentArea and PageArea are 1 and 2 here, as in
    /// ClipArea.
    /// </summary>
    internal enum PageRegion
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd
    }

    /// <summary>
    /// None is 3 here, so default(ImageScaling) is Fit, not None.
    /// </summary>
    internal enum ImageScaling
    {
        Fit,
        Actual,
        Height,
        None,
        Width
    }

    /// <summary>
    /// None is 0, so default(CompressionMode2) is None.
    /// </summary>
    internal enum CompressionMode2
    {
        None,
        FlateCompress
    }

    /// <summary>
    /// None is 4 here, so default(ScriptPlacement) is Below.
    /// </summary>
    internal enum ScriptPlacement
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None
    }

    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify
    }

    internal enum CalculationTrigger
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry
    }

    internal enum BorderCorner
    {
        Square,
        Round
    }

    /// <summary>
    /// Six members numbered Xdp 0 to Xml 5, in the order ParseSubmitFormat tests them.
    /// </summary>
    internal enum SubmitFormat
    {
        Xdp,
        Formdata,
        Pdf,
        Urlencoded,
        Xfd,
        Xml
    }

    /// <summary>
    /// Numbered Left 0, Bottom 1, Inline 2, Right 3, Top 4. Inline falls between Bottom and Right
    /// because members are numbered in declaration order.
    /// </summary>
    internal enum EdgeSide
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top
    }
}
