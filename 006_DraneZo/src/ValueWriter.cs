/*
 * Parses an attribute string into one of many enumeration-like values. The value currently held,
 * read through ekhe(), acts as a type tag: Parse tests its runtime type against a chain of 60
 * EnumNameParser types, calls the matching parser with the raw string, and stores the result back
 * through ekhf(). A held value that matches no listed type, including null, makes Parse throw
 * ArgumentException. The odd-named override clones the rule by handing the held value to a new
 * ValueWriter, and ToString2 renders the held value with ToString.
 */
using System;

internal sealed class ValueWriter : AttributeRule
{
    // Methods
    protected override AttributeRule __na47afea5e9416d617305d504()
    {
        // The copy is given the same object ekhe() returns, through ekhf, so it parses against the
        // same type tag as this rule.
        ValueWriter copy = new ValueWriter();
        copy.ekhf(this.ekhe());
        return copy;
    }

    /// <summary>
    /// Returns true whenever it returns at all. The string reaches the parser unchanged, with no
    /// trimming or null check here. ekhe() is called again for each test until one matches, so up
    /// to 60 calls happen before a match or the throw.
    /// </summary>
    public override bool Parse(string value)
    {
        // Tests run top to bottom and the first match wins. Only the held value's runtime type is
        // read here, not its content.
        if (this.ekhe() is EnumNameParser.PageSide)
        {
            // Each branch stores the parser's result, so the next Parse is routed by the type of
            // that result. When a parser returns an object of its own tag type, repeated calls
            // keep reaching the same branch.
            this.ekhf(EnumNameParser.ParsePageSide(value));
        }
        else if (this.ekhe() is EnumNameParser.ChecksumScheme)
        {
            this.ekhf(EnumNameParser.ParseChecksumScheme(value));
        }
        else if (this.ekhe() is EnumNameParser.CompressionMode2)
        {
            this.ekhf(EnumNameParser.ParseCompressionMode(value));
        }
        else if (this.ekhe() is EnumNameParser.ScriptPlacement)
        {
            this.ekhf(EnumNameParser.ParseScriptPlacement(value));
        }
        else if (this.ekhe() is EnumNameParser.PostalSymbolKind)
        {
            // The order matters only when one listed type derives from another: an is test also
            // matches subclasses, so the earlier test would take them.
            this.ekhf(EnumNameParser.ParsePostalSymbolKind(value));
        }
        else if (this.ekhe() is EnumNameParser.BindingScope)
        {
            this.ekhf(EnumNameParser.ParseBindingScope(value));
        }
        else if (this.ekhe() is EnumNameParser.OpenState)
        {
            this.ekhf(EnumNameParser.ParseOpenState(value));
        }
        else if (this.ekhe() is EnumNameParser.ElementVisibility)
        {
            this.ekhf(EnumNameParser.ParseElementVisibility(value));
        }
        else if (this.ekhe() is EnumNameParser.PageRegion)
        {
            this.ekhf(EnumNameParser.ParsePageRegion(value));
        }
        else if (this.ekhe() is EnumNameParser.ButtonAppearance)
        {
            this.ekhf(EnumNameParser.ParseButtonAppearance(value));
        }
        else if (this.ekhe() is EnumNameParser.ErrorHandling)
        {
            this.ekhf(EnumNameParser.ParseErrorHandling(value));
        }
        else if (this.ekhe() is EnumNameParser.EdgeSide)
        {
            this.ekhf(EnumNameParser.ParseEdgeSide(value));
        }
        else if (this.ekhe() is EnumNameParser.FieldRequirement)
        {
            this.ekhf(EnumNameParser.ParseFieldRequirement(value));
        }
        else if (this.ekhe() is EnumNameParser.CheckboxGlyph)
        {
            this.ekhf(EnumNameParser.ParseCheckboxGlyph(value));
        }
        else if (this.ekhe() is EnumNameParser.ShapeKind)
        {
            this.ekhf(EnumNameParser.ParseShapeKind(value));
        }
        else if (this.ekhe() is EnumNameParser.ActionTrigger)
        {
            // ActionTrigger and CalculationTrigger are separate tags, each routed to its own
            // parser.
            this.ekhf(EnumNameParser.ParseActionTrigger(value));
        }
        else if (this.ekhe() is EnumNameParser.CalculationTrigger)
        {
            this.ekhf(EnumNameParser.ParseCalculationTrigger(value));
        }
        else if (this.ekhe() is EnumNameParser.DataExchangeMode)
        {
            this.ekhf(EnumNameParser.ParseDataExchangeMode(value));
        }
        else if (this.ekhe() is EnumNameParser.BorderCorner)
        {
            this.ekhf(EnumNameParser.ParseBorderCorner(value));
        }
        else if (this.ekhe() is EnumNameParser.LineStyle)
        {
            this.ekhf(EnumNameParser.ParseLineStyle(value));
        }
        else if (this.ekhe() is EnumNameParser.ToggleState)
        {
            this.ekhf(EnumNameParser.ParseToggleState(value));
        }
        else if (this.ekhe() is EnumNameParser.HostKind)
        {
            this.ekhf(EnumNameParser.ParseHostKind(value));
        }
        else if (this.ekhe() is EnumNameParser.AnchorPosition)
        {
            this.ekhf(EnumNameParser.ParseAnchorPosition(value));
        }
        else if (this.ekhe() is EnumNameParser.LineCap2)
        {
            // A tag with a 2 suffix, such as LineCap2, FontStyle2, CompressionMode2 or
            // VerticalAlignment2, maps to the parser named without the suffix.
            this.ekhf(EnumNameParser.ParseLineCap(value));
        }
        else if (this.ekhe() is EnumNameParser.ScriptEventKind)
        {
            this.ekhf(EnumNameParser.ParseScriptEventKind(value));
        }
        else if (this.ekhe() is EnumNameParser.ReferenceScope)
        {
            this.ekhf(EnumNameParser.ParseReferenceScope(value));
        }
        else if (this.ekhe() is EnumNameParser.DocumentPermission)
        {
            this.ekhf(EnumNameParser.ParseDocumentPermission(value));
        }
        else if (this.ekhe() is EnumNameParser.LayoutFlow)
        {
            this.ekhf(EnumNameParser.ParseLayoutFlow(value));
        }
        else if (this.ekhe() is EnumNameParser.CheckPairing)
        {
            this.ekhf(EnumNameParser.ParseCheckPairing(value));
        }
        else if (this.ekhe() is EnumNameParser.MatchScope)
        {
            this.ekhf(EnumNameParser.ParseMatchScope(value));
        }
        else if (this.ekhe() is EnumNameParser.FontStyle2)
        {
            this.ekhf(EnumNameParser.ParseFontStyle(value));
        }
        else if (this.ekhe() is EnumNameParser.FontWeight)
        {
            this.ekhf(EnumNameParser.ParseFontWeight(value));
        }
        else if (this.ekhe() is EnumNameParser.ObjectLinkMode)
        {
            this.ekhf(EnumNameParser.ParseObjectLinkMode(value));
        }
        else if (this.ekhe() is EnumNameParser.ClipArea)
        {
            this.ekhf(EnumNameParser.ParseClipArea(value));
        }
        else if (this.ekhe() is EnumNameParser.InclusionMode)
        {
            this.ekhf(EnumNameParser.ParseInclusionMode(value));
        }
        else if (this.ekhe() is EnumNameParser.HyphenationMode)
        {
            this.ekhf(EnumNameParser.ParseHyphenationMode(value));
        }
        else if (this.ekhe() is EnumNameParser.EmptyCheck)
        {
            this.ekhf(EnumNameParser.ParseEmptyCheck(value));
        }
        else if (this.ekhe() is EnumNameParser.PageParity)
        {
            this.ekhf(EnumNameParser.ParsePageParity(value));
        }
        else if (this.ekhe() is EnumNameParser.PageSelection)
        {
            this.ekhf(EnumNameParser.ParsePageSelection(value));
        }
        else if (this.ekhe() is EnumNameParser.PaginationMode)
        {
            this.ekhf(EnumNameParser.ParsePaginationMode(value));
        }
        else if (this.ekhe() is EnumNameParser.TextAlignment)
        {
            this.ekhf(EnumNameParser.ParseTextAlignment(value));
        }
        else if (this.ekhe() is EnumNameParser.VerticalAlignment2)
        {
            this.ekhf(EnumNameParser.ParseVerticalAlignment(value));
        }
        else if (this.ekhe() is EnumNameParser.HatchPattern)
        {
            this.ekhf(EnumNameParser.ParseHatchPattern(value));
        }
        else if (this.ekhe() is EnumNameParser.AlignTarget)
        {
            this.ekhf(EnumNameParser.ParseAlignTarget(value));
        }
        else if (this.ekhe() is EnumNameParser.SignatureAction)
        {
            this.ekhf(EnumNameParser.ParseSignatureAction(value));
        }
        else if (this.ekhe() is EnumNameParser.RotationMode)
        {
            this.ekhf(EnumNameParser.ParseRotationMode(value));
        }
        else if (this.ekhe() is EnumNameParser.ItemNaming)
        {
            this.ekhf(EnumNameParser.ParseItemNaming(value));
        }
        else if (this.ekhe() is EnumNameParser.ChildOrdering)
        {
            this.ekhf(EnumNameParser.ParseChildOrdering(value));
        }
        else if (this.ekhe() is EnumNameParser.SubmitFormat)
        {
            this.ekhf(EnumNameParser.ParseSubmitFormat(value));
        }
        else if (this.ekhe() is EnumNameParser.NavigationDirection)
        {
            this.ekhf(EnumNameParser.ParseNavigationDirection(value));
        }
        else if (this.ekhe() is EnumNameParser.DiagnosticLevel)
        {
            this.ekhf(EnumNameParser.ParseDiagnosticLevel(value));
        }
        else if (this.ekhe() is EnumNameParser.ElementRequirement)
        {
            this.ekhf(EnumNameParser.ParseElementRequirement(value));
        }
        else if (this.ekhe() is EnumNameParser.EncodingKind)
        {
            this.ekhf(EnumNameParser.ParseEncodingKind(value));
        }
        else if (this.ekhe() is EnumNameParser.MergeMode)
        {
            this.ekhf(EnumNameParser.ParseMergeMode(value));
        }
        else if (this.ekhe() is EnumNameParser.ExecutionSide)
        {
            this.ekhf(EnumNameParser.ParseExecutionSide(value));
        }
        else if (this.ekhe() is EnumNameParser.ImageScaling)
        {
            this.ekhf(EnumNameParser.ParseImageScaling(value));
        }
        else if (this.ekhe() is EnumNameParser.ContentRole)
        {
            this.ekhf(EnumNameParser.ParseContentRole(value));
        }
        else if (this.ekhe() is EnumNameParser.PageOrientation)
        {
            this.ekhf(EnumNameParser.ParsePageOrientation(value));
        }
        else if (this.ekhe() is EnumNameParser.LabelSource)
        {
            this.ekhf(EnumNameParser.ParseLabelSource(value));
        }
        else if (this.ekhe() is EnumNameParser.ExpandDirection)
        {
            // This is the last listed tag. A held value matching none of the 60 tests falls
            // through to the throw.
            this.ekhf(EnumNameParser.ParseExpandDirection(value));
        }
        else
        {
            // Also reached when ekhe() returns null, because an is test on null is false. The
            // message is the decoded template formatted with the rejected input string, not the
            // held type.
            throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1580917565), value));
        }
        // Exceptions raised by an individual parser propagate unchanged, because nothing here
        // catches them.
        return true;
    }

    public override string ToString2()
    {
        // Throws NullReferenceException when ekhe() returns null. Otherwise the text comes from
        // the held type's own ToString.
        return this.ekhe().ToString();
    }
}
