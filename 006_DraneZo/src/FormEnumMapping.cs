/// <summary>
/// Turns text values into the nested enum members and, for MarkGlyph and ShapeKind, turns members
/// back into text. Each Parse method compares its input against strings that StringTable3.fnyf
/// returns for fixed integer keys, in a fixed order, and returns the member for the first match.
/// Most parsers use the string == operator, which is ordinal and case-sensitive; five use the
/// shared IgnoreCaseComparison setting instead. Unmatched input raises an ArgumentException, except
/// in ParseVisibilityState, which returns Other. The only shared state is that comparison field, so
/// the methods can be called in any order.
/// </summary>
internal sealed class FormEnumMapping {

    /// <summary>
    /// Checks Even, Left and Right in that order and returns the first member whose key string
    /// equals value exactly. A null value matches no non-null key string, so null reaches the
    /// ArgumentException, whose message is the input itself. ParseIconSide,
    /// ParseNavigationDirection and ParseTextAlignment compare against the same Left and Right
    /// keys.
    /// </summary>
    internal static FormEnumMapping.PageSide ParsePageSide(string value) {
        if(value == StringTable3.fnyf(-1479920018)) {
            return FormEnumMapping.PageSide.Even;
        }
        if(value == StringTable3.fnyf(-1479928916)) {
            return FormEnumMapping.PageSide.Left;
        }
        if(value == StringTable3.fnyf(-1479918744)) {
            return FormEnumMapping.PageSide.Right;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The None key here is also used by ten other parsers, and the Auto key by
    /// ParsePaginationArea, ParseAutoToggle, ParseScrollPolicy and ParseRecalcMode. The same text
    /// does not give the same number everywhere: Auto is 4 in ChecksumKind but 0 in AutoToggle and
    /// 1 in RecalcMode.
    /// </summary>
    internal static FormEnumMapping.ChecksumKind ParseChecksumKind(string value) {
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.ChecksumKind.None;
        }
        if(value == StringTable3.fnyf(-1480106059)) {
            return FormEnumMapping.ChecksumKind._1mod10;
        }
        if(value == StringTable3.fnyf(-1480106080)) {
            return FormEnumMapping.ChecksumKind._1mod10_1mod11;
        }
        if(value == StringTable3.fnyf(-1480106412)) {
            return FormEnumMapping.ChecksumKind._2mod10;
        }
        if(value == StringTable3.fnyf(-1479930728)) {
            return FormEnumMapping.ChecksumKind.Auto;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Accepts only two texts, the shared None key and one compression key. Anything else,
    /// including null, raises ArgumentException with the input as its message.
    /// </summary>
    internal static FormEnumMapping.CompressionKind ParseCompressionKind(string value) {
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.CompressionKind.None;
        }
        if(value == StringTable3.fnyf(-1480106429)) {
            return FormEnumMapping.CompressionKind.FlateCompress;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Tests Below, Above, AboveEmbedded and BelowEmbedded before None. A match on the shared None
    /// key gives LabelPosition.None, which is numbered 4, so default(LabelPosition) is Below and
    /// not None.
    /// </summary>
    internal static FormEnumMapping.LabelPosition ParseLabelPosition(string value) {
        if(value == StringTable3.fnyf(-1479657498)) {
            return FormEnumMapping.LabelPosition.Below;
        }
        if(value == StringTable3.fnyf(-1479657582)) {
            return FormEnumMapping.LabelPosition.Above;
        }
        if(value == StringTable3.fnyf(-1480106377)) {
            return FormEnumMapping.LabelPosition.AboveEmbedded;
        }
        if(value == StringTable3.fnyf(-1480106389)) {
            return FormEnumMapping.LabelPosition.BelowEmbedded;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.LabelPosition.None;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// None of the four barcode keys is used by any other method in this class. An unmatched value
    /// throws ArgumentException carrying that value.
    /// </summary>
    internal static FormEnumMapping.BarcodeMode ParseBarcodeMode(string value) {
        if(value == StringTable3.fnyf(-1480106465)) {
            return FormEnumMapping.BarcodeMode.UsCarrier;
        }
        if(value == StringTable3.fnyf(-1480106481)) {
            return FormEnumMapping.BarcodeMode.InternationalCarrier;
        }
        if(value == StringTable3.fnyf(-1480106456)) {
            return FormEnumMapping.BarcodeMode.SecureSymbol;
        }
        if(value == StringTable3.fnyf(-1480106275)) {
            return FormEnumMapping.BarcodeMode.StandardSymbol;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// ScriptExecution.None is numbered 3. An unset ScriptExecution variable therefore holds Once
    /// (0), not the value this parser returns for the shared None key.
    /// </summary>
    internal static FormEnumMapping.ScriptExecution ParseScriptExecution(string value) {
        if(value == StringTable3.fnyf(-1479655465)) {
            return FormEnumMapping.ScriptExecution.Once;
        }
        if(value == StringTable3.fnyf(-1480500737)) {
            return FormEnumMapping.ScriptExecution.DataRef;
        }
        if(value == StringTable3.fnyf(-1479692261)) {
            return FormEnumMapping.ScriptExecution.Global;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.ScriptExecution.None;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The Open key is the one ParseDocumentPermission also tests. Here it yields PanelState.Open
    /// (1); there it yields DocumentPermission.Open (0).
    /// </summary>
    internal static FormEnumMapping.PanelState ParsePanelState(string value) {
        if(value == StringTable3.fnyf(-1480106256)) {
            return FormEnumMapping.PanelState.Close;
        }
        if(value == StringTable3.fnyf(-1479641530)) {
            return FormEnumMapping.PanelState.Open;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The only parser here with no throw. A value matching none of the four keys, null included as
    /// long as the keys are non-null, comes back as VisibilityState.Other.
    /// </summary>
    internal static FormEnumMapping.VisibilityState ParseVisibilityState(string value) {
        if(value == StringTable3.fnyf(-1480042870)) {
            return FormEnumMapping.VisibilityState.Visible;
        }
        if(value == StringTable3.fnyf(-1479875843)) {
            return FormEnumMapping.VisibilityState.Hidden;
        }
        if(value == StringTable3.fnyf(-1480106244)) {
            return FormEnumMapping.VisibilityState.Inactive;
        }
        if(value == StringTable3.fnyf(-1480395242)) {
            return FormEnumMapping.VisibilityState.Invisible;
        }
        // Every unrecognised text collapses into Other, so the caller loses the original string
        // and must keep it separately if it is needed.
        return FormEnumMapping.VisibilityState.Other;
    }
    /// <summary>
    /// The ContentArea and PageArea keys are shared with ParsePrintArea, and both enums number them
    /// 1 and 2. PageEven and PageOdd are tested last and have keys unique to this method.
    /// </summary>
    internal static FormEnumMapping.PaginationArea ParsePaginationArea(string value) {
        if(value == StringTable3.fnyf(-1479930728)) {
            return FormEnumMapping.PaginationArea.Auto;
        }
        if(value == StringTable3.fnyf(-1480106999)) {
            return FormEnumMapping.PaginationArea.ContentArea;
        }
        if(value == StringTable3.fnyf(-1480106259)) {
            return FormEnumMapping.PaginationArea.PageArea;
        }
        if(value == StringTable3.fnyf(-1480106342)) {
            return FormEnumMapping.PaginationArea.PageEven;
        }
        if(value == StringTable3.fnyf(-1480106357)) {
            return FormEnumMapping.PaginationArea.PageOdd;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Four modes. The shared None key gives HighlightMode.None, which is numbered 1, so an unset
    /// HighlightMode holds Inverted.
    /// </summary>
    internal static FormEnumMapping.HighlightMode ParseHighlightMode(string value) {
        if(value == StringTable3.fnyf(-1480106864)) {
            return FormEnumMapping.HighlightMode.Inverted;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.HighlightMode.None;
        }
        if(value == StringTable3.fnyf(-1479882435)) {
            return FormEnumMapping.HighlightMode.Outline;
        }
        if(value == StringTable3.fnyf(-1480106311)) {
            return FormEnumMapping.HighlightMode.Push;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Uses the same Disabled, Error and Warning keys as ParseAlertLevel, plus an Ignore key. The
    /// numbers differ between the two enums: Error is 1 here and 2 in AlertLevel, so converting by
    /// integer cast would change the meaning.
    /// </summary>
    internal static FormEnumMapping.ReportLevel ParseReportLevel(string value) {
        if(value == StringTable3.fnyf(-1479671139)) {
            return FormEnumMapping.ReportLevel.Disabled;
        }
        if(value == StringTable3.fnyf(-1479955270)) {
            return FormEnumMapping.ReportLevel.Error;
        }
        if(value == StringTable3.fnyf(-1479894160)) {
            return FormEnumMapping.ReportLevel.Ignore;
        }
        if(value == StringTable3.fnyf(-1480106334)) {
            return FormEnumMapping.ReportLevel.Warning;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The Top and Bottom keys are also used by ParseVerticalAlignment, but that method ignores
    /// case and this one compares exactly. An input differing from the Top string only in case
    /// therefore throws here and succeeds there.
    /// </summary>
    internal static FormEnumMapping.IconSide ParseIconSide(string value) {
        if(value == StringTable3.fnyf(-1479928916)) {
            return FormEnumMapping.IconSide.Left;
        }
        if(value == StringTable3.fnyf(-1479918723)) {
            return FormEnumMapping.IconSide.Bottom;
        }
        if(value == StringTable3.fnyf(-1479905816)) {
            return FormEnumMapping.IconSide.Inline;
        }
        if(value == StringTable3.fnyf(-1479918744)) {
            return FormEnumMapping.IconSide.Right;
        }
        if(value == StringTable3.fnyf(-1479906017)) {
            return FormEnumMapping.IconSide.Top;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Uses the same two keys as ParseFieldRequirement, with the same numbering: Optional is 0 and
    /// Required is 1.
    /// </summary>
    internal static FormEnumMapping.SignatureRequirement ParseSignatureRequirement(string value) {
        if(value == StringTable3.fnyf(-1479585586)) {
            return FormEnumMapping.SignatureRequirement.Optional;
        }
        if(value == StringTable3.fnyf(-1479585599)) {
            return FormEnumMapping.SignatureRequirement.Required;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Maps a member to text through a switch with one case per declared member. The keys returned
    /// differ from those ParseMarkGlyph matches; for example, Square returns key -1479714323 while
    /// ParseMarkGlyph tests -1479658523. This method's output and ParseMarkGlyph's input therefore
    /// come from different entries.
    /// </summary>
    internal static string GetSymbolName(FormEnumMapping.MarkGlyph value) {
        switch(value) {
            case FormEnumMapping.MarkGlyph.Default: {
                return StringTable3.fnyf(-1479924446);
            }
            case FormEnumMapping.MarkGlyph.Check: {
                return StringTable3.fnyf(-1480415937);
            }
            case FormEnumMapping.MarkGlyph.Circle: {
                return StringTable3.fnyf(-1480395487);
            }
            case FormEnumMapping.MarkGlyph.Cross: {
                return StringTable3.fnyf(-1480415957);
            }
            case FormEnumMapping.MarkGlyph.Diamond: {
                return StringTable3.fnyf(-1480423075);
            }
            case FormEnumMapping.MarkGlyph.Square: {
                return StringTable3.fnyf(-1479714323);
            }
            case FormEnumMapping.MarkGlyph.Star: {
                return StringTable3.fnyf(-1480415785);
            }
        }

        // Reached only by an integer cast to MarkGlyph outside 0 to 6, because each declared
        // member returns inside the switch. Such a value, for example (MarkGlyph)9, gets the same
        // key as MarkGlyph.Default instead of an exception.
        return StringTable3.fnyf(-1479924446);
    }
    /// <summary>
    /// Square returns key -1479714323, the same key GetSymbolName(MarkGlyph) returns for
    /// MarkGlyph.Square. Round has its own key.
    /// </summary>
    internal static string GetSymbolName(FormEnumMapping.ShapeKind value) {
        if(value == FormEnumMapping.ShapeKind.Square) {
            return StringTable3.fnyf(-1479714323);
        }
        if(value == FormEnumMapping.ShapeKind.Round) {
            return StringTable3.fnyf(-1479548867);
        }
        // Any value other than 0 or 1, which can only come from a cast, gets the Square key.
        // Square is thus the effective fallback.
        return StringTable3.fnyf(-1479714323);
    }
    /// <summary>
    /// Tests seven keys in member order. Unlike GetSymbolName, it throws for unmatched text instead
    /// of defaulting. Its Square key is the one ParseShapeKind, ParseJoinShape and
    /// ParseLineCapStyle also test.
    /// </summary>
    internal static FormEnumMapping.MarkGlyph ParseMarkGlyph(string value) {
        if(value == StringTable3.fnyf(-1479911559)) {
            return FormEnumMapping.MarkGlyph.Default;
        }
        if(value == StringTable3.fnyf(-1479620532)) {
            return FormEnumMapping.MarkGlyph.Check;
        }
        if(value == StringTable3.fnyf(-1480056151)) {
            return FormEnumMapping.MarkGlyph.Circle;
        }
        if(value == StringTable3.fnyf(-1479621210)) {
            return FormEnumMapping.MarkGlyph.Cross;
        }
        if(value == StringTable3.fnyf(-1480059587)) {
            return FormEnumMapping.MarkGlyph.Diamond;
        }
        if(value == StringTable3.fnyf(-1479658523)) {
            return FormEnumMapping.MarkGlyph.Square;
        }
        if(value == StringTable3.fnyf(-1480105648)) {
            return FormEnumMapping.MarkGlyph.Star;
        }

        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// ParseShapeKind and ParseJoinShape test identical keys and give identical numbers: Square is
    /// 0 and Round is 1. ParseLineCapStyle tests the same two keys but numbers Round as 2.
    /// </summary>
    internal static FormEnumMapping.ShapeKind ParseShapeKind(string value) {
        if(value == StringTable3.fnyf(-1479658523)) {
            return FormEnumMapping.ShapeKind.Square;
        }
        if(value == StringTable3.fnyf(-1479658503)) {
            return FormEnumMapping.ShapeKind.Round;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The Exit key is shared with ParseFormEvent, where it gives FormEvent.Exit (5). Here it gives
    /// ActionKind.Exit (1).
    /// </summary>
    internal static FormEnumMapping.ActionKind ParseActionKind(string value) {
        if(value == StringTable3.fnyf(-1479954859)) {
            return FormEnumMapping.ActionKind.Select;
        }
        if(value == StringTable3.fnyf(-1479695927)) {
            return FormEnumMapping.ActionKind.Exit;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Four behaviours, each with its own key, tested in member order from UserControl (0) to
    /// OnEntry (3).
    /// </summary>
    internal static FormEnumMapping.ChoiceBehavior ParseChoiceBehavior(string value) {
        if(value == StringTable3.fnyf(-1480105635)) {
            return FormEnumMapping.ChoiceBehavior.UserControl;
        }
        if(value == StringTable3.fnyf(-1479884562)) {
            return FormEnumMapping.ChoiceBehavior.Always;
        }
        if(value == StringTable3.fnyf(-1480105649)) {
            return FormEnumMapping.ChoiceBehavior.MultiSelect;
        }
        if(value == StringTable3.fnyf(-1480105631)) {
            return FormEnumMapping.ChoiceBehavior.OnEntry;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Three transfer modes. An unset DataTransferMode holds ExportAndImport, because that member
    /// is numbered 0.
    /// </summary>
    internal static FormEnumMapping.DataTransferMode ParseDataTransferMode(string value) {
        if(value == StringTable3.fnyf(-1480105617)) {
            return FormEnumMapping.DataTransferMode.ExportAndImport;
        }
        if(value == StringTable3.fnyf(-1480105723)) {
            return FormEnumMapping.DataTransferMode.ExportOnly;
        }
        if(value == StringTable3.fnyf(-1480105676)) {
            return FormEnumMapping.DataTransferMode.ImportOnly;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Same keys and numbering as ParseShapeKind, but the result is a separate enum type. Values of
    /// the two enums need a cast to move between them.
    /// </summary>
    internal static FormEnumMapping.JoinShape ParseJoinShape(string value) {
        if(value == StringTable3.fnyf(-1479658523)) {
            return FormEnumMapping.JoinShape.Square;
        }
        if(value == StringTable3.fnyf(-1479658503)) {
            return FormEnumMapping.JoinShape.Round;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The nine branches follow the enum's numbering, 0 to 8. Adding a style needs both a new
    /// member and a new branch; otherwise the new text throws ArgumentException.
    /// </summary>
    internal static FormEnumMapping.BorderStyle ParseBorderStyle(string value) {
        if(value == StringTable3.fnyf(-1479930819)) {
            return FormEnumMapping.BorderStyle.Solid;
        }
        if(value == StringTable3.fnyf(-1480105689)) {
            return FormEnumMapping.BorderStyle.DashDot;
        }
        if(value == StringTable3.fnyf(-1480105533)) {
            return FormEnumMapping.BorderStyle.DashDotDot;
        }
        if(value == StringTable3.fnyf(-1479930866)) {
            return FormEnumMapping.BorderStyle.Dashed;
        }
        if(value == StringTable3.fnyf(-1479930877)) {
            return FormEnumMapping.BorderStyle.Dotted;
        }
        if(value == StringTable3.fnyf(-1479664579)) {
            return FormEnumMapping.BorderStyle.Embossed;
        }
        if(value == StringTable3.fnyf(-1480105486)) {
            return FormEnumMapping.BorderStyle.Etched;
        }
        if(value == StringTable3.fnyf(-1480105515)) {
            return FormEnumMapping.BorderStyle.Lowered;
        }
        if(value == StringTable3.fnyf(-1480105503)) {
            return FormEnumMapping.BorderStyle.Raised;
        }

        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Uses the same Auto, Off and On keys and numbering as ParseScrollPolicy but compares exactly.
    /// An input differing only in letter case fails here yet passes there.
    /// </summary>
    internal static FormEnumMapping.AutoToggle ParseAutoToggle(string value) {
        if(value == StringTable3.fnyf(-1479930728)) {
            return FormEnumMapping.AutoToggle.Auto;
        }
        if(value == StringTable3.fnyf(-1479884371)) {
            return FormEnumMapping.AutoToggle.Off;
        }
        if(value == StringTable3.fnyf(-1479884713)) {
            return FormEnumMapping.AutoToggle.On;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// HostScope.None is numbered 1. A default HostScope is therefore Host, not the result of
    /// parsing the shared None key.
    /// </summary>
    internal static FormEnumMapping.HostScope ParseHostScope(string value) {
        if(value == StringTable3.fnyf(-1479643132)) {
            return FormEnumMapping.HostScope.Host;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.HostScope.None;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Compares with value.Equals and IgnoreCaseComparison, so letter case is ignored. A null value
    /// throws NullReferenceException from the instance call instead of ArgumentException. TopLeft
    /// is tested first, and the remaining eight follow the enum numbering.
    /// </summary>
    internal static FormEnumMapping.ContentAlignment ParseContentAlignment(string value) {
        if(value.Equals(StringTable3.fnyf(-1479586240), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.TopLeft;
        }
        if(value.Equals(StringTable3.fnyf(-1480105492), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.BottomCenter;
        }
        if(value.Equals(StringTable3.fnyf(-1479586177), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.BottomLeft;
        }
        if(value.Equals(StringTable3.fnyf(-1479586194), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.BottomRight;
        }
        if(value.Equals(StringTable3.fnyf(-1480105599), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.MiddleCenter;
        }
        if(value.Equals(StringTable3.fnyf(-1480105550), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.MiddleLeft;
        }
        if(value.Equals(StringTable3.fnyf(-1480105563), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.MiddleRight;
        }
        if(value.Equals(StringTable3.fnyf(-1480105897), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.TopCenter;
        }
        if(value.Equals(StringTable3.fnyf(-1479586226), IgnoreCaseComparison)) {
            return FormEnumMapping.ContentAlignment.TopRight;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Three cap styles. Square and Round reuse the shape keys, but Round is numbered 2 here
    /// because Butt sits between them.
    /// </summary>
    internal static FormEnumMapping.LineCapStyle ParseLineCapStyle(string value) {
        if(value == StringTable3.fnyf(-1479658523)) {
            return FormEnumMapping.LineCapStyle.Square;
        }
        if(value == StringTable3.fnyf(-1479659341)) {
            return FormEnumMapping.LineCapStyle.Butt;
        }
        if(value == StringTable3.fnyf(-1479658503)) {
            return FormEnumMapping.LineCapStyle.Round;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Tests 27 distinct keys in the same order as the FormEvent numbering, 0 to 26. Each test
    /// calls StringTable3.fnyf again, so ValidationState matches only after 26 failed lookups and
    /// comparisons. The Exit key is the one ParseActionKind also tests.
    /// </summary>
    internal static FormEnumMapping.FormEvent ParseFormEvent(string value) {
        if(value == StringTable3.fnyf(-1479648023)) {
            return FormEnumMapping.FormEvent.Click;
        }
        if(value == StringTable3.fnyf(-1479648006)) {
            return FormEnumMapping.FormEvent.Change;
        }
        if(value == StringTable3.fnyf(-1480105857)) {
            return FormEnumMapping.FormEvent.DocClose;
        }
        if(value == StringTable3.fnyf(-1480105876)) {
            return FormEnumMapping.FormEvent.DocReady;
        }
        if(value == StringTable3.fnyf(-1480105913)) {
            return FormEnumMapping.FormEvent.Enter;
        }
        if(value == StringTable3.fnyf(-1479695927)) {
            return FormEnumMapping.FormEvent.Exit;
        }
        if(value == StringTable3.fnyf(-1479660753)) {
            return FormEnumMapping.FormEvent.Full;
        }
        if(value == StringTable3.fnyf(-1480105767)) {
            return FormEnumMapping.FormEvent.IndexChange;
        }
        if(value == StringTable3.fnyf(-1479592310)) {
            return FormEnumMapping.FormEvent.Initialize;
        }
        if(value == StringTable3.fnyf(-1480105842)) {
            return FormEnumMapping.FormEvent.MouseDown;
        }
        if(value == StringTable3.fnyf(-1480105731)) {
            return FormEnumMapping.FormEvent.MouseEnter;
        }
        if(value == StringTable3.fnyf(-1480105794)) {
            return FormEnumMapping.FormEvent.MouseExit;
        }
        if(value == StringTable3.fnyf(-1480105138)) {
            return FormEnumMapping.FormEvent.MouseUp;
        }
        if(value == StringTable3.fnyf(-1480105781)) {
            return FormEnumMapping.FormEvent.PostExecute;
        }
        if(value == StringTable3.fnyf(-1480105955)) {
            return FormEnumMapping.FormEvent.PostOpen;
        }
        if(value == StringTable3.fnyf(-1480105810)) {
            return FormEnumMapping.FormEvent.PostPrint;
        }
        if(value == StringTable3.fnyf(-1480105974)) {
            return FormEnumMapping.FormEvent.PostSave;
        }
        if(value == StringTable3.fnyf(-1480105925)) {
            return FormEnumMapping.FormEvent.PostSign;
        }
        if(value == StringTable3.fnyf(-1480105748)) {
            return FormEnumMapping.FormEvent.PostSubmit;
        }
        if(value == StringTable3.fnyf(-1480105825)) {
            return FormEnumMapping.FormEvent.PreExecute;
        }
        if(value == StringTable3.fnyf(-1480105092)) {
            return FormEnumMapping.FormEvent.PreOpen;
        }
        if(value == StringTable3.fnyf(-1480105944)) {
            return FormEnumMapping.FormEvent.PrePrint;
        }
        if(value == StringTable3.fnyf(-1480105110)) {
            return FormEnumMapping.FormEvent.PreSave;
        }
        if(value == StringTable3.fnyf(-1480105192)) {
            return FormEnumMapping.FormEvent.PreSign;
        }
        if(value == StringTable3.fnyf(-1480105122)) {
            return FormEnumMapping.FormEvent.PreSubmit;
        }
        if(value == StringTable3.fnyf(-1480105869)) {
            return FormEnumMapping.FormEvent.Ready;
        }
        if(value == StringTable3.fnyf(-1480105210)) {
            return FormEnumMapping.FormEvent.ValidationState;
        }

        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two scopes, RefOnly (0) and RefAndDescendents (1). Any other text throws ArgumentException
    /// with the input as its message.
    /// </summary>
    internal static FormEnumMapping.ReferenceScope ParseReferenceScope(string value) {
        if(value == StringTable3.fnyf(-1480105156)) {
            return FormEnumMapping.ReferenceScope.RefOnly;
        }
        if(value == StringTable3.fnyf(-1480105174)) {
            return FormEnumMapping.ReferenceScope.RefAndDescendents;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Four permission levels, tested in member order. The Open key is shared with ParsePanelState.
    /// </summary>
    internal static FormEnumMapping.DocumentPermission ParseDocumentPermission(string value) {
        if(value == StringTable3.fnyf(-1479641530)) {
            return FormEnumMapping.DocumentPermission.Open;
        }
        if(value == StringTable3.fnyf(-1480105022)) {
            return FormEnumMapping.DocumentPermission.NonInteractive;
        }
        if(value == StringTable3.fnyf(-1480104967)) {
            return FormEnumMapping.DocumentPermission.Protected;
        }
        if(value == StringTable3.fnyf(-1479669800)) {
            return FormEnumMapping.DocumentPermission.ReadOnly;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Six layout modes, compared case-sensitively. Position is numbered 0 and is what an unset
    /// LayoutMode holds.
    /// </summary>
    internal static FormEnumMapping.LayoutMode ParseLayoutMode(string value) {
        if(value == StringTable3.fnyf(-1479928575)) {
            return FormEnumMapping.LayoutMode.Position;
        }
        if(value == StringTable3.fnyf(-1480042388)) {
            return FormEnumMapping.LayoutMode.Lr_tb;
        }
        if(value == StringTable3.fnyf(-1479655922)) {
            return FormEnumMapping.LayoutMode.Rl_tb;
        }
        if(value == StringTable3.fnyf(-1479650812)) {
            return FormEnumMapping.LayoutMode.Row;
        }
        if(value == StringTable3.fnyf(-1479875082)) {
            return FormEnumMapping.LayoutMode.Table;
        }
        if(value == StringTable3.fnyf(-1479655878)) {
            return FormEnumMapping.LayoutMode.Tb;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Only the shared None key and a Pair key are accepted. None is numbered 0 here, so an unset
    /// GroupingMode equals the parsed None.
    /// </summary>
    internal static FormEnumMapping.GroupingMode ParseGroupingMode(string value) {
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.GroupingMode.None;
        }
        if(value == StringTable3.fnyf(-1480104983)) {
            return FormEnumMapping.GroupingMode.Pair;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The All key is shared with ParseExportFilter. Here it gives 0; in ExportFilter, All is 1.
    /// </summary>
    internal static FormEnumMapping.HighlightScope ParseHighlightScope(string value) {
        if(value == StringTable3.fnyf(-1479942935)) {
            return FormEnumMapping.HighlightScope.All;
        }
        if(value == StringTable3.fnyf(-1480501500)) {
            return FormEnumMapping.HighlightScope.Word;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Returns the enum named FontStyle2. Its Normal key is also tested by ParseFontWeight, and
    /// both enums number Normal as 0.
    /// </summary>
    internal static FormEnumMapping.FontStyle2 ParseFontStyle(string value) {
        if(value == StringTable3.fnyf(-1479882785)) {
            return FormEnumMapping.FontStyle2.Normal;
        }
        if(value == StringTable3.fnyf(-1479906235)) {
            return FormEnumMapping.FontStyle2.Italic;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two weights. A text outside Normal and Bold, such as a numeric weight, throws
    /// ArgumentException.
    /// </summary>
    internal static FormEnumMapping.FontWeight ParseFontWeight(string value) {
        if(value == StringTable3.fnyf(-1479882785)) {
            return FormEnumMapping.FontWeight.Normal;
        }
        if(value == StringTable3.fnyf(-1479905885)) {
            return FormEnumMapping.FontWeight.Bold;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two storage modes, Link (0) and Embed (1). Any other text throws ArgumentException carrying
    /// the input.
    /// </summary>
    internal static FormEnumMapping.ObjectStorage ParseObjectStorage(string value) {
        if(value == StringTable3.fnyf(-1479875873)) {
            return FormEnumMapping.ObjectStorage.Link;
        }
        if(value == StringTable3.fnyf(-1479654608)) {
            return FormEnumMapping.ObjectStorage.Embed;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Reuses the ContentArea and PageArea keys from ParsePaginationArea and the shared None key.
    /// PrintArea numbers None as 0, so an unset PrintArea equals the parsed None.
    /// </summary>
    internal static FormEnumMapping.PrintArea ParsePrintArea(string value) {
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.PrintArea.None;
        }
        if(value == StringTable3.fnyf(-1480106999)) {
            return FormEnumMapping.PrintArea.ContentArea;
        }
        if(value == StringTable3.fnyf(-1480106259)) {
            return FormEnumMapping.PrintArea.PageArea;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Tests Include, All and Exclude in the same order as their numbers, 0 to 2.
    /// </summary>
    internal static FormEnumMapping.ExportFilter ParseExportFilter(string value) {
        if(value == StringTable3.fnyf(-1480105070)) {
            return FormEnumMapping.ExportFilter.Include;
        }
        if(value == StringTable3.fnyf(-1479942935)) {
            return FormEnumMapping.ExportFilter.All;
        }
        if(value == StringTable3.fnyf(-1480105088)) {
            return FormEnumMapping.ExportFilter.Exclude;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Ignores case through IgnoreCaseComparison, so a null value throws NullReferenceException.
    /// Unlike most parsers, its ArgumentException carries a fixed message from key -1479919177, the
    /// same key ParseTextAlignment uses, not the rejected input.
    /// </summary>
    internal static FormEnumMapping.ScrollPolicy ParseScrollPolicy(string value) {
        if(value.Equals(StringTable3.fnyf(-1479930728), IgnoreCaseComparison)) {
            return FormEnumMapping.ScrollPolicy.Auto;
        }
        if(value.Equals(StringTable3.fnyf(-1479884371), IgnoreCaseComparison)) {
            return FormEnumMapping.ScrollPolicy.Off;
        }
        if(value.Equals(StringTable3.fnyf(-1479884713), IgnoreCaseComparison)) {
            return FormEnumMapping.ScrollPolicy.On;
        }
        throw new System.ArgumentException(StringTable3.fnyf(-1479919177));
    }
    /// <summary>
    /// The Any key is shared with ParsePageParityFilter and ParsePageSelection. All three enums
    /// number Any as 0.
    /// </summary>
    internal static FormEnumMapping.ContentFilter ParseContentFilter(string value) {
        if(value == StringTable3.fnyf(-1479894356)) {
            return FormEnumMapping.ContentFilter.Any;
        }
        if(value == StringTable3.fnyf(-1480002375)) {
            return FormEnumMapping.ContentFilter.Blank;
        }
        if(value == StringTable3.fnyf(-1480105074)) {
            return FormEnumMapping.ContentFilter.NotBlank;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The Even key is the one ParsePageSide tests. Even is 1 here but 0 in PageSide.
    /// </summary>
    internal static FormEnumMapping.PageParityFilter ParsePageParityFilter(string value) {
        if(value == StringTable3.fnyf(-1479894356)) {
            return FormEnumMapping.PageParityFilter.Any;
        }
        if(value == StringTable3.fnyf(-1479920018)) {
            return FormEnumMapping.PageParityFilter.Even;
        }
        if(value == StringTable3.fnyf(-1479920028)) {
            return FormEnumMapping.PageParityFilter.Odd;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The First key is shared with ParseNavigationDirection. First is 1 here and 3 in
    /// NavigationDirection.
    /// </summary>
    internal static FormEnumMapping.PageSelection ParsePageSelection(string value) {
        if(value == StringTable3.fnyf(-1479894356)) {
            return FormEnumMapping.PageSelection.Any;
        }
        if(value == StringTable3.fnyf(-1479926707)) {
            return FormEnumMapping.PageSelection.First;
        }
        if(value == StringTable3.fnyf(-1479896328)) {
            return FormEnumMapping.PageSelection.Last;
        }
        if(value == StringTable3.fnyf(-1479584551)) {
            return FormEnumMapping.PageSelection.Only;
        }
        if(value == StringTable3.fnyf(-1479926663)) {
            return FormEnumMapping.PageSelection.Rest;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Three printing modes, each with a key unique to this method. Unmatched text throws
    /// ArgumentException carrying the input.
    /// </summary>
    internal static FormEnumMapping.PrintingMode ParsePrintingMode(string value) {
        if(value == StringTable3.fnyf(-1480105025)) {
            return FormEnumMapping.PrintingMode.OrderedOccurrence;
        }
        if(value == StringTable3.fnyf(-1480105385)) {
            return FormEnumMapping.PrintingMode.DuplexPaginated;
        }
        if(value == StringTable3.fnyf(-1480105395)) {
            return FormEnumMapping.PrintingMode.SimplexPaginated;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Ignores case and throws with the same fixed message as ParseScrollPolicy.
    /// TextAlignment.Default (6) has no branch, so this method never returns it.
    /// </summary>
    internal static FormEnumMapping.TextAlignment ParseTextAlignment(string value) {
        if(value.Equals(StringTable3.fnyf(-1479928916), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.Left;
        }
        if(value.Equals(StringTable3.fnyf(-1479918345), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.Center;
        }
        if(value.Equals(StringTable3.fnyf(-1479905241), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.Justify;
        }
        if(value.Equals(StringTable3.fnyf(-1480415218), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.JustifyAll;
        }
        if(value.Equals(StringTable3.fnyf(-1480415199), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.Radix;
        }
        if(value.Equals(StringTable3.fnyf(-1479918744), IgnoreCaseComparison)) {
            return FormEnumMapping.TextAlignment.Right;
        }
        throw new System.ArgumentException(StringTable3.fnyf(-1479919177));
    }
    /// <summary>
    /// Ignores case, so a null value throws NullReferenceException. VerticalAlignment2.Default (3)
    /// is never returned. Unlike ParseTextAlignment, the ArgumentException message is the rejected
    /// input.
    /// </summary>
    internal static FormEnumMapping.VerticalAlignment2 ParseVerticalAlignment(string value) {
        if(value.Equals(StringTable3.fnyf(-1479906017), IgnoreCaseComparison)) {
            return FormEnumMapping.VerticalAlignment2.Top;
        }
        if(value.Equals(StringTable3.fnyf(-1479918723), IgnoreCaseComparison)) {
            return FormEnumMapping.VerticalAlignment2.Bottom;
        }
        if(value.Equals(StringTable3.fnyf(-1479896600), IgnoreCaseComparison)) {
            return FormEnumMapping.VerticalAlignment2.Middle;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Six fill patterns, tested in member order with keys unique to this method.
    /// </summary>
    internal static FormEnumMapping.FillPattern ParseFillPattern(string value) {
        if(value == StringTable3.fnyf(-1480105374)) {
            return FormEnumMapping.FillPattern.CrossHatch;
        }
        if(value == StringTable3.fnyf(-1480105451)) {
            return FormEnumMapping.FillPattern.CrossDiagonal;
        }
        if(value == StringTable3.fnyf(-1480105463)) {
            return FormEnumMapping.FillPattern.DiagonalLeft;
        }
        if(value == StringTable3.fnyf(-1480105414)) {
            return FormEnumMapping.FillPattern.DiagonalRight;
        }
        if(value == StringTable3.fnyf(-1479875166)) {
            return FormEnumMapping.FillPattern.Vertical;
        }
        if(value == StringTable3.fnyf(-1479875501)) {
            return FormEnumMapping.FillPattern.Horizontal;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two zoom targets, ToEdge (0) and ToCenter (1). Any other text throws ArgumentException
    /// carrying the input.
    /// </summary>
    internal static FormEnumMapping.ZoomTarget ParseZoomTarget(string value) {
        if(value == StringTable3.fnyf(-1480105426)) {
            return FormEnumMapping.ZoomTarget.ToEdge;
        }
        if(value == StringTable3.fnyf(-1480105251)) {
            return FormEnumMapping.ZoomTarget.ToCenter;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Three signature actions, tested in member order. An unset SignatureAction holds Sign.
    /// </summary>
    internal static FormEnumMapping.SignatureAction ParseSignatureAction(string value) {
        if(value == StringTable3.fnyf(-1480105270)) {
            return FormEnumMapping.SignatureAction.Sign;
        }
        if(value == StringTable3.fnyf(-1479919504)) {
            return FormEnumMapping.SignatureAction.Clear;
        }
        if(value == StringTable3.fnyf(-1480105225)) {
            return FormEnumMapping.SignatureAction.Verify;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Manual is tested before Auto. Auto is numbered 1 here, unlike the 0 it has in PaginationArea
    /// and AutoToggle.
    /// </summary>
    internal static FormEnumMapping.RecalcMode ParseRecalcMode(string value) {
        if(value == StringTable3.fnyf(-1479622565)) {
            return FormEnumMapping.RecalcMode.Manual;
        }
        if(value == StringTable3.fnyf(-1479930728)) {
            return FormEnumMapping.RecalcMode.Auto;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The Name key is shared with ParseLabelSource, where Name is 2; here it is 0. None is
    /// numbered 1.
    /// </summary>
    internal static FormEnumMapping.BookmarkLabel ParseBookmarkLabel(string value) {
        if(value == StringTable3.fnyf(-1479909210)) {
            return FormEnumMapping.BookmarkLabel.Name;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.BookmarkLabel.None;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Ordered, Choice and Unordered, tested in member order. Any other text throws
    /// ArgumentException.
    /// </summary>
    internal static FormEnumMapping.ChildStructure ParseChildStructure(string value) {
        if(value == StringTable3.fnyf(-1480105246)) {
            return FormEnumMapping.ChildStructure.Ordered;
        }
        if(value == StringTable3.fnyf(-1480105328)) {
            return FormEnumMapping.ChildStructure.Choice;
        }
        if(value == StringTable3.fnyf(-1480105313)) {
            return FormEnumMapping.ChildStructure.Unordered;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Six submit formats in member order, Xdp (0) to Xml (5). The comparisons are exact, so a
    /// differently cased format name throws.
    /// </summary>
    internal static FormEnumMapping.SubmitFormat ParseSubmitFormat(string value) {
        if(value == StringTable3.fnyf(-1480564442)) {
            return FormEnumMapping.SubmitFormat.Xdp;
        }
        if(value == StringTable3.fnyf(-1480105329)) {
            return FormEnumMapping.SubmitFormat.Formdata;
        }
        if(value == StringTable3.fnyf(-1479907884)) {
            return FormEnumMapping.SubmitFormat.Pdf;
        }
        if(value == StringTable3.fnyf(-1480105284)) {
            return FormEnumMapping.SubmitFormat.Urlencoded;
        }
        if(value == StringTable3.fnyf(-1480105297)) {
            return FormEnumMapping.SubmitFormat.Xfd;
        }
        if(value == StringTable3.fnyf(-1479924478)) {
            return FormEnumMapping.SubmitFormat.Xml;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// The tests run Up first, although Up is numbered 6 and Next is 0. Each branch returns its
    /// member by name, so the test order has no effect on the number produced.
    /// </summary>
    internal static FormEnumMapping.NavigationDirection ParseNavigationDirection(string value) {
        if(value == StringTable3.fnyf(-1480104638)) {
            return FormEnumMapping.NavigationDirection.Up;
        }
        if(value == StringTable3.fnyf(-1479875886)) {
            return FormEnumMapping.NavigationDirection.Next;
        }
        if(value == StringTable3.fnyf(-1479621946)) {
            return FormEnumMapping.NavigationDirection.Back;
        }
        if(value == StringTable3.fnyf(-1480104615)) {
            return FormEnumMapping.NavigationDirection.Down;
        }
        if(value == StringTable3.fnyf(-1479926707)) {
            return FormEnumMapping.NavigationDirection.First;
        }
        if(value == StringTable3.fnyf(-1479928916)) {
            return FormEnumMapping.NavigationDirection.Left;
        }
        if(value == StringTable3.fnyf(-1479918744)) {
            return FormEnumMapping.NavigationDirection.Right;
        }

        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Same three keys as ParseReportLevel but a different numbering: Warning 0, Disabled 1, Error
    /// 2. Ignore is not accepted here.
    /// </summary>
    internal static FormEnumMapping.AlertLevel ParseAlertLevel(string value) {
        if(value == StringTable3.fnyf(-1480106334)) {
            return FormEnumMapping.AlertLevel.Warning;
        }
        if(value == StringTable3.fnyf(-1479671139)) {
            return FormEnumMapping.AlertLevel.Disabled;
        }
        if(value == StringTable3.fnyf(-1479955270)) {
            return FormEnumMapping.AlertLevel.Error;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Identical keys and numbering to ParseSignatureRequirement, returned as the separate
    /// FieldRequirement type.
    /// </summary>
    internal static FormEnumMapping.FieldRequirement ParseFieldRequirement(string value) {
        if(value == StringTable3.fnyf(-1479585586)) {
            return FormEnumMapping.FieldRequirement.Optional;
        }
        if(value == StringTable3.fnyf(-1479585599)) {
            return FormEnumMapping.FieldRequirement.Required;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Accepts the shared None key plus Base64 and Package keys. None is numbered 0, so it is also
    /// the default value.
    /// </summary>
    internal static FormEnumMapping.AttachmentEncoding ParseAttachmentEncoding(string value) {
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.AttachmentEncoding.None;
        }
        if(value == StringTable3.fnyf(-1479958684)) {
            return FormEnumMapping.AttachmentEncoding.Base64;
        }
        if(value == StringTable3.fnyf(-1479870209)) {
            return FormEnumMapping.AttachmentEncoding.Package;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two merge modes, Import (0) and Remerge (1). Any other text throws ArgumentException
    /// carrying the input.
    /// </summary>
    internal static FormEnumMapping.DataMergeMode ParseDataMergeMode(string value) {
        if(value == StringTable3.fnyf(-1479584517)) {
            return FormEnumMapping.DataMergeMode.Import;
        }
        if(value == StringTable3.fnyf(-1480104627)) {
            return FormEnumMapping.DataMergeMode.Remerge;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Client, Both and Server. Both is tested second and numbered 1, between the two single sides.
    /// </summary>
    internal static FormEnumMapping.ExecutionSide ParseExecutionSide(string value) {
        if(value == StringTable3.fnyf(-1480104581)) {
            return FormEnumMapping.ExecutionSide.Client;
        }
        if(value == StringTable3.fnyf(-1479656633)) {
            return FormEnumMapping.ExecutionSide.Both;
        }
        if(value == StringTable3.fnyf(-1480104602)) {
            return FormEnumMapping.ExecutionSide.Server;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Five scaling modes. The shared None key gives ImageScaling.None (3), so an unset
    /// ImageScaling holds Fit instead.
    /// </summary>
    internal static FormEnumMapping.ImageScaling ParseImageScaling(string value) {
        if(value == StringTable3.fnyf(-1480104683)) {
            return FormEnumMapping.ImageScaling.Fit;
        }
        if(value == StringTable3.fnyf(-1480104673)) {
            return FormEnumMapping.ImageScaling.Actual;
        }
        if(value == StringTable3.fnyf(-1479928927)) {
            return FormEnumMapping.ImageScaling.Height;
        }
        if(value == StringTable3.fnyf(-1479906310)) {
            return FormEnumMapping.ImageScaling.None;
        }
        if(value == StringTable3.fnyf(-1479928431)) {
            return FormEnumMapping.ImageScaling.Width;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Two padding kinds, Filler (0) and Author (1). Any other text throws ArgumentException with
    /// the input.
    /// </summary>
    internal static FormEnumMapping.PaddingKind ParsePaddingKind(string value) {
        if(value == StringTable3.fnyf(-1480104694)) {
            return FormEnumMapping.PaddingKind.Filler;
        }
        if(value == StringTable3.fnyf(-1480159378)) {
            return FormEnumMapping.PaddingKind.Author;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Portrait (0) and Landscape (1). Any other text, including null, throws ArgumentException.
    /// </summary>
    internal static FormEnumMapping.PageOrientation ParsePageOrientation(string value) {
        if(value == StringTable3.fnyf(-1479664487)) {
            return FormEnumMapping.PageOrientation.Portrait;
        }
        if(value == StringTable3.fnyf(-1479664506)) {
            return FormEnumMapping.PageOrientation.Landscape;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Four label sources. The Name key is shared with ParseBookmarkLabel, and the numbering
    /// differs between the two enums.
    /// </summary>
    internal static FormEnumMapping.LabelSource ParseLabelSource(string value) {
        if(value == StringTable3.fnyf(-1479743273)) {
            return FormEnumMapping.LabelSource.Custom;
        }
        if(value == StringTable3.fnyf(-1479651140)) {
            return FormEnumMapping.LabelSource.Caption;
        }
        if(value == StringTable3.fnyf(-1479909210)) {
            return FormEnumMapping.LabelSource.Name;
        }
        if(value == StringTable3.fnyf(-1480104647)) {
            return FormEnumMapping.LabelSource.ToolTip;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Ignores case through IgnoreCaseComparison. A null value therefore throws
    /// NullReferenceException, and unmatched text throws ArgumentException carrying the input.
    /// </summary>
    internal static FormEnumMapping.FocusDirection ParseFocusDirection(string value) {
        if(value.Equals(StringTable3.fnyf(-1480104665), IgnoreCaseComparison)) {
            return FormEnumMapping.FocusDirection.ToRight;
        }
        if(value.Equals(StringTable3.fnyf(-1480104491), IgnoreCaseComparison)) {
            return FormEnumMapping.FocusDirection.ToBottom;
        }
        if(value.Equals(StringTable3.fnyf(-1480104510), IgnoreCaseComparison)) {
            return FormEnumMapping.FocusDirection.ToLeft;
        }
        if(value.Equals(StringTable3.fnyf(-1480104463), IgnoreCaseComparison)) {
            return FormEnumMapping.FocusDirection.ToTop;
        }
        throw new System.ArgumentException(value);
    }
    /// <summary>
    /// Read by the five case-insensitive parsers: ContentAlignment, ScrollPolicy, TextAlignment,
    /// VerticalAlignment and FocusDirection. InvariantCultureIgnoreCase ignores letter case under
    /// invariant-culture rules, so results do not depend on the current thread culture. Because
    /// this is a plain static field, those parsers use whatever value it holds at call time.
    /// </summary>
    private static System.StringComparison IgnoreCaseComparison = System.StringComparison.InvariantCultureIgnoreCase;
    /// <summary>
    /// Numbered in the order ParseAttachmentEncoding tests its keys. Each enum here declares int
    /// explicitly, which is also the default underlying type.
    /// </summary>
    internal enum AttachmentEncoding : int {

        None = 0,

        Base64 = 1,

        Package = 2,
    }
    /// <summary>
    /// Same member names and numbers as ScrollPolicy, but the two are distinct types, so moving a
    /// value between them needs a cast.
    /// </summary>
    internal enum AutoToggle : int {

        Auto = 0,

        Off = 1,

        On = 2,
    }
    /// <summary>
    /// Default (3) has no branch in ParseVerticalAlignment, so parsing never produces it. An unset
    /// value of this type is Top.
    /// </summary>
    internal enum VerticalAlignment2 : int {

        Top = 0,

        Bottom = 1,

        Middle = 2,

        Default = 3,
    }
    /// <summary>
    /// Open is 0, so an unset DocumentPermission equals the parsed Open key.
    /// </summary>
    internal enum DocumentPermission : int {

        Open = 0,

        NonInteractive = 1,

        Protected = 2,

        ReadOnly = 3,
    }
    /// <summary>
    /// Sign is 0 and is the default value.
    /// </summary>
    internal enum SignatureAction : int {

        Sign = 0,

        Clear = 1,

        Verify = 2,
    }
    /// <summary>
    /// Two members. All is 0 here although ExportFilter numbers All as 1.
    /// </summary>
    internal enum HighlightScope : int {

        All = 0,

        Word = 1,
    }
    /// <summary>
    /// All seven members are covered by both ParseMarkGlyph and GetSymbolName. Values outside 0 to
    /// 6 print like Default.
    /// </summary>
    internal enum MarkGlyph : int {

        Default = 0,

        Check = 1,

        Circle = 2,

        Cross = 3,

        Diamond = 4,

        Square = 5,

        Star = 6,
    }
    /// <summary>
    /// Name is 2 here and 0 in BookmarkLabel, although both parsers test the same key.
    /// </summary>
    internal enum LabelSource : int {

        Custom = 0,

        Caption = 1,

        Name = 2,

        ToolTip = 3,
    }
    /// <summary>
    /// Host is numbered 0, so an unset value is Host, not None.
    /// </summary>
    internal enum HostScope : int {

        Host = 0,

        None = 1,
    }
    /// <summary>
    /// Any is 0, matching the Any numbering in PageParityFilter and PageSelection.
    /// </summary>
    internal enum ContentFilter : int {

        Any = 0,

        Blank = 1,

        NotBlank = 2,
    }
    /// <summary>
    /// Numbered in the order ParseSubmitFormat tests its six keys.
    /// </summary>
    internal enum SubmitFormat : int {

        Xdp = 0,

        Formdata = 1,

        Pdf = 2,

        Urlencoded = 3,

        Xfd = 4,

        Xml = 5,
    }
    /// <summary>
    /// 27 members numbered 0 to 26, in the same order as ParseFormEvent's branches.
    /// </summary>
    internal enum FormEvent : int {

        Click = 0,

        Change = 1,

        DocClose = 2,

        DocReady = 3,

        Enter = 4,

        Exit = 5,

        Full = 6,

        IndexChange = 7,

        Initialize = 8,

        MouseDown = 9,

        MouseEnter = 10,

        MouseExit = 11,

        MouseUp = 12,

        PostExecute = 13,

        PostOpen = 14,

        PostPrint = 15,

        PostSave = 16,

        PostSign = 17,

        PostSubmit = 18,

        PreExecute = 19,

        PreOpen = 20,

        PrePrint = 21,

        PreSave = 22,

        PreSign = 23,

        PreSubmit = 24,

        Ready = 25,

        ValidationState = 26,
    }
    /// <summary>
    /// Solid is 0, and the other eight follow the branch order of ParseBorderStyle.
    /// </summary>
    internal enum BorderStyle : int {

        Solid = 0,

        DashDot = 1,

        DashDotDot = 2,

        Dashed = 3,

        Dotted = 4,

        Embossed = 5,

        Etched = 6,

        Lowered = 7,

        Raised = 8,
    }
    /// <summary>
    /// Include is 0 and All is 1, in the order ParseExportFilter tests them.
    /// </summary>
    internal enum ExportFilter : int {

        Include = 0,

        All = 1,

        Exclude = 2,
    }
    /// <summary>
    /// Filler is 0, so an unset PaddingKind holds Filler.
    /// </summary>
    internal enum PaddingKind : int {

        Filler = 0,

        Author = 1,
    }
    /// <summary>
    /// Next is 0 and Up is 6, which is not the order ParseNavigationDirection tests them in.
    /// </summary>
    internal enum NavigationDirection : int {

        Next = 0,

        Back = 1,

        Down = 2,

        First = 3,

        Left = 4,

        Right = 5,

        Up = 6,
    }
    /// <summary>
    /// Four focus directions, numbered in the order their keys are tested.
    /// </summary>
    internal enum FocusDirection : int {

        ToRight = 0,

        ToBottom = 1,

        ToLeft = 2,

        ToTop = 3,
    }
    /// <summary>
    /// Default (6) is never returned by ParseTextAlignment, only set by assignment or cast.
    /// </summary>
    internal enum TextAlignment : int {

        Left = 0,

        Center = 1,

        Justify = 2,

        JustifyAll = 3,

        Radix = 4,

        Right = 5,

        Default = 6,
    }
    /// <summary>
    /// TopLeft is 0, followed by the three Bottom, three Middle and then TopCenter and TopRight.
    /// Arithmetic on the numbers does not yield a row or column.
    /// </summary>
    internal enum ContentAlignment : int {

        TopLeft = 0,

        BottomCenter = 1,

        BottomLeft = 2,

        BottomRight = 3,

        MiddleCenter = 4,

        MiddleLeft = 5,

        MiddleRight = 6,

        TopCenter = 7,

        TopRight = 8,
    }
    /// <summary>
    /// Any is 0, and Even and Odd follow.
    /// </summary>
    internal enum PageParityFilter : int {

        Any = 0,

        Even = 1,

        Odd = 2,
    }
    /// <summary>
    /// Select is 0 and Exit is 1.
    /// </summary>
    internal enum ActionKind : int {

        Select = 0,

        Exit = 1,
    }
    /// <summary>
    /// Fit is 0 and None is 3. Code checking for no scaling must compare against None, not against
    /// the default.
    /// </summary>
    internal enum ImageScaling : int {

        Fit = 0,

        Actual = 1,

        Height = 2,

        None = 3,

        Width = 4,
    }
    /// <summary>
    /// Normal is 0 and Italic is 1; ParseFontStyle returns this type.
    /// </summary>
    internal enum FontStyle2 : int {

        Normal = 0,

        Italic = 1,
    }
    /// <summary>
    /// None is 0, so an unset CompressionKind means no compression.
    /// </summary>
    internal enum CompressionKind : int {

        None = 0,

        FlateCompress = 1,
    }
    /// <summary>
    /// Close is 0, so an unset PanelState holds Close.
    /// </summary>
    internal enum PanelState : int {

        Close = 0,

        Open = 1,
    }
    /// <summary>
    /// Ordered is 0, Choice 1 and Unordered 2.
    /// </summary>
    internal enum ChildStructure : int {

        Ordered = 0,

        Choice = 1,

        Unordered = 2,
    }
    /// <summary>
    /// ExportAndImport is 0 and is the default value.
    /// </summary>
    internal enum DataTransferMode : int {

        ExportAndImport = 0,

        ExportOnly = 1,

        ImportOnly = 2,
    }
    /// <summary>
    /// Manual is 0, so an unset RecalcMode holds Manual, not Auto.
    /// </summary>
    internal enum RecalcMode : int {

        Manual = 0,

        Auto = 1,
    }
    /// <summary>
    /// Six patterns, numbered in ParseFillPattern's branch order.
    /// </summary>
    internal enum FillPattern : int {

        CrossHatch = 0,

        CrossDiagonal = 1,

        DiagonalLeft = 2,

        DiagonalRight = 3,

        Vertical = 4,

        Horizontal = 5,
    }
    /// <summary>
    /// Any is 0, then First, Last, Only and Rest.
    /// </summary>
    internal enum PageSelection : int {

        Any = 0,

        First = 1,

        Last = 2,

        Only = 3,

        Rest = 4,
    }
    /// <summary>
    /// Normal is 0 and Bold is 1.
    /// </summary>
    internal enum FontWeight : int {

        Normal = 0,

        Bold = 1,
    }
    /// <summary>
    /// Same numbering as ShapeKind; distinct type.
    /// </summary>
    internal enum JoinShape : int {

        Square = 0,

        Round = 1,
    }
    /// <summary>
    /// Client is 0, Both is 1 and Server is 2.
    /// </summary>
    internal enum ExecutionSide : int {

        Client = 0,

        Both = 1,

        Server = 2,
    }
    /// <summary>
    /// None is 0, so an unset PrintArea matches the parsed None.
    /// </summary>
    internal enum PrintArea : int {

        None = 0,

        ContentArea = 1,

        PageArea = 2,
    }
    /// <summary>
    /// UserControl is 0 and OnEntry is 3.
    /// </summary>
    internal enum ChoiceBehavior : int {

        UserControl = 0,

        Always = 1,

        MultiSelect = 2,

        OnEntry = 3,
    }
    /// <summary>
    /// Four barcode modes, numbered in ParseBarcodeMode's branch order.
    /// </summary>
    internal enum BarcodeMode : int {

        UsCarrier = 0,

        InternationalCarrier = 1,

        SecureSymbol = 2,

        StandardSymbol = 3,
    }
    /// <summary>
    /// Position is 0, followed by the five flow layouts.
    /// </summary>
    internal enum LayoutMode : int {

        Position = 0,

        Lr_tb = 1,

        Rl_tb = 2,

        Row = 3,

        Table = 4,

        Tb = 5,
    }
    /// <summary>
    /// Optional is 0; numbering is identical to SignatureRequirement.
    /// </summary>
    internal enum FieldRequirement : int {

        Optional = 0,

        Required = 1,
    }
    /// <summary>
    /// Square is 0, which is also what GetSymbolName falls back to.
    /// </summary>
    internal enum ShapeKind : int {

        Square = 0,

        Round = 1,
    }
    /// <summary>
    /// RefOnly is 0 and RefAndDescendents is 1.
    /// </summary>
    internal enum ReferenceScope : int {

        RefOnly = 0,

        RefAndDescendents = 1,
    }
    /// <summary>
    /// Portrait is 0 and is the default value.
    /// </summary>
    internal enum PageOrientation : int {

        Portrait = 0,

        Landscape = 1,
    }
    /// <summary>
    /// Other (4) is the catch-all ParseVisibilityState returns for unmatched text.
    /// </summary>
    internal enum VisibilityState : int {

        Visible = 0,

        Hidden = 1,

        Inactive = 2,

        Invisible = 3,

        Other = 4,
    }
    /// <summary>
    /// Import is 0 and Remerge is 1.
    /// </summary>
    internal enum DataMergeMode : int {

        Import = 0,

        Remerge = 1,
    }
    /// <summary>
    /// OrderedOccurrence is 0, then DuplexPaginated and SimplexPaginated.
    /// </summary>
    internal enum PrintingMode : int {

        OrderedOccurrence = 0,

        DuplexPaginated = 1,

        SimplexPaginated = 2,
    }
    /// <summary>
    /// Same numbering as AutoToggle, parsed with case ignored.
    /// </summary>
    internal enum ScrollPolicy : int {

        Auto = 0,

        Off = 1,

        On = 2,
    }
    /// <summary>
    /// Inverted is 0, so the default is not None.
    /// </summary>
    internal enum HighlightMode : int {

        Inverted = 0,

        None = 1,

        Outline = 2,

        Push = 3,
    }
    /// <summary>
    /// None is 0 and Pair is 1.
    /// </summary>
    internal enum GroupingMode : int {

        None = 0,

        Pair = 1,
    }
    /// <summary>
    /// ToEdge is 0 and ToCenter is 1.
    /// </summary>
    internal enum ZoomTarget : int {

        ToEdge = 0,

        ToCenter = 1,
    }
    /// <summary>
    /// Member names begin with an underscore because a C# identifier cannot begin with a digit.
    /// </summary>
    internal enum ChecksumKind : int {

        None = 0,

        _1mod10 = 1,

        _1mod10_1mod11 = 2,

        _2mod10 = 3,

        Auto = 4,
    }
    /// <summary>
    /// Name is 0 and None is 1.
    /// </summary>
    internal enum BookmarkLabel : int {

        Name = 0,

        None = 1,
    }
    /// <summary>
    /// Disabled 0, Error 1, Ignore 2, Warning 3; this differs from AlertLevel.
    /// </summary>
    internal enum ReportLevel : int {

        Disabled = 0,

        Error = 1,

        Ignore = 2,

        Warning = 3,
    }
    /// <summary>
    /// Left is 0, and Top is last at 4.
    /// </summary>
    internal enum IconSide : int {

        Left = 0,

        Bottom = 1,

        Inline = 2,

        Right = 3,

        Top = 4,
    }
    /// <summary>
    /// Warning is 0 here, unlike its 3 in ReportLevel.
    /// </summary>
    internal enum AlertLevel : int {

        Warning = 0,

        Disabled = 1,

        Error = 2,
    }
    /// <summary>
    /// Even is 0, then Left and Right.
    /// </summary>
    internal enum PageSide : int {

        Even = 0,

        Left = 1,

        Right = 2,
    }
    /// <summary>
    /// Square is 0, Butt is 1 and Round is 2.
    /// </summary>
    internal enum LineCapStyle : int {

        Square = 0,

        Butt = 1,

        Round = 2,
    }
    /// <summary>
    /// Optional is 0 and Required is 1.
    /// </summary>
    internal enum SignatureRequirement : int {

        Optional = 0,

        Required = 1,
    }
    /// <summary>
    /// Auto is 0; ContentArea and PageArea match the PrintArea numbers.
    /// </summary>
    internal enum PaginationArea : int {

        Auto = 0,

        ContentArea = 1,

        PageArea = 2,

        PageEven = 3,

        PageOdd = 4,
    }
    /// <summary>
    /// Link is 0 and Embed is 1.
    /// </summary>
    internal enum ObjectStorage : int {

        Link = 0,

        Embed = 1,
    }
    /// <summary>
    /// Below is 0 and None is 4.
    /// </summary>
    internal enum LabelPosition : int {

        Below = 0,

        Above = 1,

        AboveEmbedded = 2,

        BelowEmbedded = 3,

        None = 4,
    }
    /// <summary>
    /// Once is 0 and None is 3.
    /// </summary>
    internal enum ScriptExecution : int {

        Once = 0,

        DataRef = 1,

        Global = 2,

        None = 3,
    }
}
