/*
 * Keeps one name operand for an operator: it parses the name from a single token, writes it back
 * as a name, and resolves it to a built-in color space or to an entry in a document map.
 */
using System;
using System.Collections.Generic;

internal abstract class NamedTypeReference : OperatorBase
{
    private string referenceName;

    protected NamedTypeReference(string name, string zipFileName) : base(zipFileName)
    {
        this.SetReferenceName(name);
    }

    public string ReferenceName() => this.referenceName;

    private void SetReferenceName(string value)
    {
        this.referenceName = value;
    }

    protected IImageProcessor ResolveType(PageRenderer2 fontCache)
    {
        ColorSpaceKind baseFontType;
        // A name that fails to parse, or parses to Unknown, is looked up in the content map
        // instead of building a color space directly.
        if (!PdfUtility.TryParseColorSpace(this.ReferenceName(), out baseFontType) || baseFontType == ColorSpaceKind.Unknown)
        {
            IDocumentNodeMap fontCollection = fontCache.GetContent();
            INamedValueMap supplementaryFonts = fontCollection.GetBaseTarget();
            // A missing map and a missing key throw the same exception.
            if (supplementaryFonts == null)
                throw new System.InvalidOperationException(StringDecoder2.GetString(1581180734));

            if (!supplementaryFonts.ContainsKey(this.ReferenceName()))
                throw new System.InvalidOperationException(StringDecoder2.GetString(1581180734));

            IStreamObject fontInfo = supplementaryFonts[this.ReferenceName()];
            return CachedLookup.Resolve(fontCollection.Context(), fontInfo);
        }

        return PdfObjectFactory.CreateColorSpaceByKind(baseFontType);
    }

    protected override void WriteOperands(IByteWriter s)
    {
        WriteName(s, this.ReferenceName());
    }

    public override void SetOperators(IList<PdfValue> tokenList)
    {
        // Only a single token sets the name; any other count, zero included, keeps the old name
        // and sets enabled false.
        if (tokenList.Count == 1)
        {
            PdfValue value = tokenList[0];
            string name = value.GetString();
            this.SetReferenceName(name);
        }
        else
        {
            this.enabled = false;
        }
    }
}
