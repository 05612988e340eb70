/*
 * Converts between the ODS file format's attribute strings and the library's enum values, in both
 * directions. Each method is a stateless switch, so the methods can be called in any order.
 * Readers of ODS parse attribute text with the FromString methods, and writers emit text with the
 * ToString methods. Unrecognized input never throws. It falls back to a fixed default, which is
 * not always the member a round trip started from. Matching is case-insensitive only where the
 * method lowercases its input first. The shape, line and check-value parsers compare the string
 * exactly.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.Ods.Enums;
using System;

namespace Aspose.Cells.Ods
{
    /// <summary>
    /// Holds only static members and no fields, so it shares no state between calls.
    /// </summary>
    class ODSEnumHelper
    {
        /// <summary>
        /// Maps a break type to its attribute text. Any value outside the three named members falls
        /// through the switch to the same "auto" text as Auto.
        /// </summary>
        internal static string BreakBeforeTypeToString(ODSBreakBeforeType type)
        {
            switch (type)
            {
                case ODSBreakBeforeType.Auto:
                    return "auto";
                case ODSBreakBeforeType.Column:
                    return "column";
                case ODSBreakBeforeType.Page:
                    return "page";
            }
            // Reached only for values with no case, so reading this text back with
            // BreakBeforeTypeFromString yields Auto, not the original value.
            return "auto";
        }

        /// <summary>
        /// Lowercases the input before matching, so "PAGE" and "Page" both give Page. The argument
        /// must not be null because ToLower is called on it. Any other text, including an empty
        /// string, gives Auto.
        /// </summary>
        internal static ODSBreakBeforeType BreakBeforeTypeFromString(string type)
        {
            switch (type.ToLower())
            {
                case "auto":
                    return ODSBreakBeforeType.Auto;
                case "column":
                    return ODSBreakBeforeType.Column;
                case "page":
                    return ODSBreakBeforeType.Page;
            }
            return ODSBreakBeforeType.Auto;
        }

        /// <summary>
        /// Lowercases the input, then matches the eight writing-mode tokens. For example, "TB-RL"
        /// becomes "tb-rl" and returns TbRl. The input must not be null.
        /// </summary>
        internal static ODSWritingModeType WritingModeTypeFromString(string type)
        {
            switch (type.ToLower())
            {
                case "tb-rl":
                    return ODSWritingModeType.TbRl;
                case "tb-lr":
                    return ODSWritingModeType.TbLr;
                case "tb":
                    return ODSWritingModeType.Tb;
                case "rl-tb":
                    return ODSWritingModeType.RlTb;
                case "rl":
                    return ODSWritingModeType.Rl;
                case "page":
                    return ODSWritingModeType.Page;
                case "lr-tb":
                    return ODSWritingModeType.LrTb;
                case "lr":
                    return ODSWritingModeType.Lr;
            }
            // Unrecognized text defaults to LrTb, the same member WritingModeTypeToString uses as
            // its own fallback.
            return ODSWritingModeType.LrTb;
        }
        
        /// <summary>
        /// Reverses WritingModeTypeFromString for all eight members, so each member survives a
        /// write-then-read round trip unchanged.
        /// </summary>
        internal static string WritingModeTypeToString(ODSWritingModeType type)
        {
            switch (type)
            {
                case ODSWritingModeType.TbRl:
                    return "tb-rl";
                case ODSWritingModeType.TbLr:
                    return "tb-lr";
                case ODSWritingModeType.Tb:
                    return "tb";
                case ODSWritingModeType.RlTb:
                    return "rl-tb";
                case ODSWritingModeType.Rl:
                    return "rl";
                case ODSWritingModeType.Page:
                    return "page";
                case ODSWritingModeType.LrTb:
                    return "lr-tb";
                case ODSWritingModeType.Lr:
                    return "lr";
            }
            return "lr-tb";
        }

        /// <summary>
        /// Lowercases the input and matches four show values. The input must not be null. Text such
        /// as "none" or "" has no case and reaches the None fallback.
        /// </summary>
        internal static ODSXlinkShowType XlinkShowTypeFromString(string type)
        {
            switch (type.ToLower())
            {
                case "replace":
                    return ODSXlinkShowType.Replace;
                case "embed":
                    return ODSXlinkShowType.Embed;
                case "new":
                    return ODSXlinkShowType.New;
                case "other":
                    return ODSXlinkShowType.Other;
            }
            // None is the only member returned for unmatched text, so "none" written by
            // XlinkShowTypeToString reads back as None.
            return ODSXlinkShowType.None;

        }

        /// <summary>
        /// Any member other than the four named ones, None included, is written as "none".
        /// </summary>
        internal static string XlinkShowTypeToString(ODSXlinkShowType type)
        {
            switch (type)
            {
                case ODSXlinkShowType.Replace:
                    return "replace";
                case ODSXlinkShowType.Embed:
                    return "embed";
                case ODSXlinkShowType.New:
                    return "new";
                case ODSXlinkShowType.Other:
                    return "other";
            }
            return "none";
        }

        /// <summary>
        /// Lowercases before matching, so the camel-case "onLoad" written by
        /// XlinkActuateTypeToString becomes "onload" and returns Onload. The input must not be
        /// null. Unmatched text gives None.
        /// </summary>
        internal static ODSXlinkActuateType XlinkActuateTypeFromString(string type)
        {
            switch (type.ToLower())
            {
                case "onload":
                    return ODSXlinkActuateType.Onload;
                case "onrequest":
                    return ODSXlinkActuateType.Onrequest;
                case "other":
                    return ODSXlinkActuateType.Other;
            }
            return ODSXlinkActuateType.None;
        }

        /// <summary>
        /// Emits camel-case tokens for the two load values. The matching parser lowercases its
        /// input, so these still read back to the same members.
        /// </summary>
        internal static string XlinkActuateTypeToString(ODSXlinkActuateType type)
        {
            switch (type)
            {
                case ODSXlinkActuateType.Onload:
                    return "onLoad";
                case ODSXlinkActuateType.Onrequest:
                    return "onRequest";
                case ODSXlinkActuateType.Other:
                    return "other";
            }
            return "none";
        }

        /// <summary>
        /// Compares the text exactly, without lowercasing, so "Solid" or "SOLID" returns None. Only
        /// the exact "solid" gives Solid.
        /// </summary>
        internal static BackgroundType LineTypeFromString(string type)
        {
            switch (type)
            {
                case "solid":
                    return BackgroundType.Solid;
            }
            return BackgroundType.None;
        }

        /// <summary>
        /// Every BackgroundType other than Solid is written as "none", which LineTypeFromString
        /// reads back as None.
        /// </summary>
        internal static string LineTypeToString(BackgroundType type)
        {
            switch (type)
            {
                case BackgroundType.Solid:
                    return "solid";
            }
            return "none";
        }

        /// <summary>
        /// Compares shape names exactly and case-sensitively; null is allowed and reaches the
        /// default, giving Unknown. Several names map to members with different names. For example,
        /// "pentagon" gives RegularPentagon, while "pentagon-right" gives Pentagon, and "ring"
        /// gives Donut.
        /// </summary>
        internal static Aspose.Cells.Drawing.AutoShapeType AutoShapeTypeFromString(string autoShapeType)
        {
            switch (autoShapeType)
            {
                case "rect":
                    return AutoShapeType.Rectangle;
                case "round-rectangle":
                    return AutoShapeType.RoundedRectangle;
                case "ellipse":
                    return AutoShapeType.Oval;
                case "isosceles-triangle":
                    return AutoShapeType.IsoscelesTriangle;
                case "right-triangle":
                    return AutoShapeType.RightTriangle;
                case "trapezoid":
                    return AutoShapeType.Trapezoid;
                case "diamond":
                    return AutoShapeType.Diamond;
                case "parallelogram":
                    return AutoShapeType.Parallelogram;
                case "pentagon":
                    return AutoShapeType.RegularPentagon;
                case "hexagon":
                    return AutoShapeType.Hexagon;
                case "octagon":
                    return AutoShapeType.Octagon;
                case "cross":
                    return AutoShapeType.Cross;
                case "ring":
                    return AutoShapeType.Donut;
                case "block-arc":
                    return AutoShapeType.BlockArc;
                case "cube":
                    return AutoShapeType.Cube;
                case "can":
                    return AutoShapeType.Can;
                case "paper":
                    return AutoShapeType.FoldedCorner;
                case "frame":
                    return AutoShapeType.Frame;
                case "left-arrow":
                    return AutoShapeType.LeftArrow;
                case "right-arrow":
                    return AutoShapeType.RightArrow;
                case "up-arrow":
                    return AutoShapeType.UpArrow;
                case "down-arrow":
                    return AutoShapeType.DownArrow;
                case "up-down-arrow":
                    return AutoShapeType.UpDownArrow;
                case "left-right-arrow":
                    return AutoShapeType.LeftRightArrow;
                case "quad-arrow":
                    return AutoShapeType.QuadArrow;
                case "notched-right-arrow":
                    return AutoShapeType.NotchedRightArrow;
                case "pentagon-right":
                    return AutoShapeType.Pentagon;
                case "chevron":
                    return AutoShapeType.Chevron;
                case "left-arrow-callout":
                    return AutoShapeType.LeftArrowCallout;
                case "right-arrow-callout":
                    return AutoShapeType.RightArrowCallout;
                case "up-arrow-callout":
                    return AutoShapeType.UpArrowCallout;
                case "down-arrow-callout":
                    return AutoShapeType.DownArrowCallout;
                case "left-right-arrow-callout":
                    return AutoShapeType.LeftRightArrowCallout;
                case "up-down-arrow-callout":
                    return AutoShapeType.UpDownArrowCallout;
                case "quad-arrow-callout":
                    return AutoShapeType.QuadArrowCallout;
                case "circular-arrow":
                    return AutoShapeType.CircularArrow;
                case "flowchart-process":
                    return AutoShapeType.FlowChartProcess;
                case "flowchart-predefined-process":
                    return AutoShapeType.FlowChartPredefinedProcess;
                case "flowchart-alternate-process":
                    return AutoShapeType.FlowChartAlternateProcess;
                case "flowchart-decision":
                    return AutoShapeType.FlowChartDecision;
                case "flowchart-data":
                    return AutoShapeType.FlowChartData;
                case "flowchart-internal-storage":
                    return AutoShapeType.FlowChartInternalStorage;
                case "flowchart-document":
                    return AutoShapeType.FlowChartDocument;
                case "flowchart-multidocument":
                    return AutoShapeType.FlowChartMultidocument;
                case "flowchart-terminator":
                    return AutoShapeType.FlowChartTerminator;
                case "flowchart-preparation":
                    return AutoShapeType.FlowChartPreparation;
                case "flowchart-manual-input":
                    return AutoShapeType.FlowChartManualInput;
                case "flowchart-manual-operation":
                    return AutoShapeType.FlowChartManualOperation;
                case "flowchart-connector":
                    return AutoShapeType.FlowChartConnector;
                case "flowchart-off-page-connector":
                    return AutoShapeType.FlowChartOffpageConnector;
                case "flowchart-card":
                    return AutoShapeType.FlowChartCard;
                case "flowchart-punched-tape":
                    return AutoShapeType.FlowChartPunchedTape;
                case "flowchart-summing-junction":
                    return AutoShapeType.FlowChartSummingJunction;
                case "flowchart-or":
                    return AutoShapeType.FlowChartOr;
                case "flowchart-collate":
                    return AutoShapeType.FlowChartCollate;
                case "flowchart-sort":
                    return AutoShapeType.FlowChartSort;
                case "flowchart-extract":
                    return AutoShapeType.FlowChartExtract;
                case "flowchart-merge":
                    return AutoShapeType.FlowChartMerge;
                case "flowchart-stored-data":
                    return AutoShapeType.FlowChartStoredData;
                case "flowchart-delay":
                    return AutoShapeType.FlowChartDelay;
                case "flowchart-sequential-access":
                    return AutoShapeType.FlowChartSequentialAccessStorage;
                case "flowchart-magnetic-disk":
                    return AutoShapeType.FlowChartMagneticDisk;
                case "flowchart-direct-access-storage":
                    return AutoShapeType.FlowChartDirectAccessStorage;
                case "flowchart-display":
                    return AutoShapeType.FlowChartDisplay;
                case "rectangular-callout":
                    return AutoShapeType.RectangularCallout;
                case "round-rectangular-callout":
                    return AutoShapeType.RoundedRectangularCallout;
                case "round-callout":
                    return AutoShapeType.OvalCallout;
                case "cloud-callout":
                    return AutoShapeType.CloudCallout;
                case "line-callout-1":
                    return AutoShapeType.LineCalloutWithBorder1;
                case "line-callout-2":
                    return AutoShapeType.LineCalloutWithBorder2;
                case "line-callout-3":
                    return AutoShapeType.LineCalloutWithBorder3;
                case "bang":
                    return AutoShapeType.Explosion2;
                case "star4":
                    return AutoShapeType.Star4;
                case "star5":
                    return AutoShapeType.Star5;
                case "star8":
                    return AutoShapeType.Star8;
                case "star24":
                    return AutoShapeType.Star24;
                case "sun":
                    return AutoShapeType.Sun;
                case "vertical-scroll":
                    return AutoShapeType.VerticalScroll;
                case "horizontal-scroll":
                    return AutoShapeType.HorizontalScroll;
                case "mso-spt89":
                    return AutoShapeType.LeftUpArrow;
                // These four names return Unknown explicitly, which is the same result the default
                // case gives for any unlisted name.
                case "mso-spt100":
                case "non-primitive":
                case "caption":
                case "custom-shape":
                    return AutoShapeType.Unknown;
                // "connector" maps to BentConnector2, and AutoShapeTypeToString writes
                // BentConnector2 back as "connector", so this pair round-trips.
                case "connector":
                    return AutoShapeType.BentConnector2;
                default:
                    return AutoShapeType.Unknown;
            }
        }

        /// <summary>
        /// Picks the drawing type from the control's ControlType text using an exact match. A null
        /// or unlisted ControlType matches no case and returns Unknown.
        /// </summary>
        internal static MsoDrawingType MsoDrawingTypeFromODSControl(ODSFormControl c)
        {
            switch (c.ControlType)
            {
                case "button":
                    return MsoDrawingType.Button;
                case "checkbox":
                    return MsoDrawingType.CheckBox;
                case "combobox":
                    return MsoDrawingType.ComboBox;
                case "radio":
                    return MsoDrawingType.RadioButton;
                case "listbox":
                    return MsoDrawingType.ListBox;
                // Three control kinds collapse into TextBox, so the original kind cannot be
                // recovered from the result.
                case "textarea":
                case "formatted-text":
                case "time":
                    return MsoDrawingType.TextBox;
                case "fixed-text":
                    return MsoDrawingType.Label;
                // A value-range control becomes a Spinner only when ControlImplementation is
                // non-null and contains "SpinButton" (case-sensitive). Otherwise it becomes a
                // ScrollBar, including when the implementation is null.
                case "value-range":
                    if (c.ControlImplementation != null && c.ControlImplementation.Contains("SpinButton")) return MsoDrawingType.Spinner;
                    return MsoDrawingType.ScrollBar;
                case "image":
                    return MsoDrawingType.Picture;
            }
            return MsoDrawingType.Unknown;
        }

        /// <summary>
        /// Names only four shape types; all others, Unknown included, are written as
        /// "custom-shape". Round trip example: Hexagon is written as "custom-shape", which
        /// AutoShapeTypeFromString reads as Unknown. The "line" text written for Line is not a case
        /// in AutoShapeTypeFromString, so it also reads back as Unknown.
        /// </summary>
        internal static string AutoShapeTypeToString(Aspose.Cells.Drawing.AutoShapeType autoShapeType)
        {
            switch (autoShapeType)
            {
                case AutoShapeType.Rectangle:
                    return "rect";
                case AutoShapeType.Oval:
                    return "ellipse";
                case AutoShapeType.Line:
                    return "line";
                case AutoShapeType.BentConnector2:
                    return "connector";
                case AutoShapeType.Unknown:
                    return "custom-shape";
            }
            return "custom-shape";
        }

        /// <summary>
        /// Maps the five listed fill types to their tokens. Any other FillType value is written as
        /// "automatic".
        /// </summary>
        internal static string FillTypeToString(FillType fillType)
        {
            switch (fillType)
            {
                case FillType.Gradient:
                    return "gradient";
                case FillType.None:
                    return "none";
                case FillType.Pattern:
                    return "pattern";
                case FillType.Solid:
                    return "solid";
                case FillType.Texture:
                    return "texture";
            }
            return "automatic";
        }

        /// <summary>
        /// Exact, case-sensitive match. "unknown" maps to Mixed, and any other text, including
        /// null, defaults to UnChecked.
        /// </summary>
        internal static CheckValueType CheckValueTypeFromString(string s)
        {
            switch (s)
            {
                case "checked":
                    return CheckValueType.Checked;
                case "unchecked":
                    return CheckValueType.UnChecked;
                case "unknown":
                    return CheckValueType.Mixed;
            }
            return CheckValueType.UnChecked;
        }

        /// <summary>
        /// Maps fontwork preset names by exact match. The fallback here is TextNoShape, not the
        /// Unknown that AutoShapeTypeFromString returns, so callers can tell an unmatched fontwork
        /// name apart from an unknown shape.
        /// </summary>
        internal static AutoShapeType AutoShapeTypeFromFontwork(string fontwork)
        {
            switch (fontwork)
            {
                case "fontwork-plain-text":
                    return AutoShapeType.TextPlainText;
                case "fontwork-wave":
                    return AutoShapeType.TextWave1;
                case "fontwork-inflate":
                    return AutoShapeType.TextInflate;
                case "fontwork-curve-up":
                    return AutoShapeType.TextCurveUp;
                case "fontwork-curve-down":
                    return AutoShapeType.TextCurveDown;
                case "fontwork-slant-up":
                    return AutoShapeType.TextSlantUp;
                case "fontwork-slant-down":
                    return AutoShapeType.TextSlantDown;
                case "fontwork-fade-up":
                    return AutoShapeType.TextFadeUp;
                case "fontwork-fade-down":
                    return AutoShapeType.TextFadeDown;
                case "fontwork-fade-right":
                    return AutoShapeType.TextFadeRight;
                case "fontwork-chevron-up":
                    return AutoShapeType.TextChevron;
                case "fontwork-chevron-down":
                    return AutoShapeType.TextChevronInverted;
                case "fontwork-triangle-down":
                    return AutoShapeType.TextTriangleInverted;
                case "fontwork-triangle-up":
                    return AutoShapeType.TextTriangle;
                case "fontwork-arch-up-pour":
                    return AutoShapeType.TextArchUpPour;
                case "fontwork-arch-down-pour":
                    return AutoShapeType.TextArchDownPour;
                case "fontwork-arch-up-curve":
                    return AutoShapeType.TextArchUpCurve;
                case "fontwork-arch-down-curve":
                    return AutoShapeType.TextArchDownCurve;
                case "fontwork-arch-right-pour":
                    return AutoShapeType.TextArchRightPour;
                case "fontwork-arch-left-pour":
                    return AutoShapeType.TextArchLeftPour;
                case "fontwork-arch-right-curve":
                    return AutoShapeType.TextArchRightCurve;
                case "fontwork-arch-left-curve":
                    return AutoShapeType.TextArchLeftCurve;
                case "fontwork-fade-up-and-right":
                    return AutoShapeType.TextCascadeUp;
                case "fontwork-circle-pour":
                    return AutoShapeType.TextCirclePour;
                case "fontwork-stop":
                    return AutoShapeType.TextStop;
                // The same "round-callout" text gives RoundCallout here but OvalCallout in
                // AutoShapeTypeFromString, so which parser is called decides the shape.
                case "round-callout":
                    return AutoShapeType.RoundCallout;
            }

            return AutoShapeType.TextNoShape;
        }
    }


}
