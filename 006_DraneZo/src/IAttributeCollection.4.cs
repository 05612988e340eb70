/*
 * Attribute collection contract that is itself a PdfObject and enumerates its entries as
 * string-keyed PdfObject pairs. Each of its eleven named properties is read and written through a
 * Get/Set method pair typed INumericValue, rather than through C# properties.
 */
using System.Collections.Generic;

/// <summary>
/// Implementers must supply both the generic and non-generic GetEnumerator, and both should yield
/// the same entries.
/// </summary>
internal interface IAttributeCollection : IContainerNode, IAttributeMap4, PdfObject, IDocumentNode3, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    INumericValue GetDescription();

    void SetDescription(INumericValue value);

    INumericValue GetOrganization();

    void SetOrganization(INumericValue value);

    INumericValue GetBeginVertex();

    void SetBeginVertex(INumericValue value);

    INumericValue GetFill();

    void SetFill(INumericValue value);

    INumericValue GetRequestToken();

    void SetRequestToken(INumericValue value);

    INumericValue GetTint();

    void SetTint(INumericValue value);

    INumericValue GetSelectionMode();

    void SetSelectionMode(INumericValue value);

    INumericValue GetSendface();

    void SetSendface(INumericValue value);

    INumericValue GetReads();

    void SetReads(INumericValue value);

    INumericValue GetSum();

    void SetSum(INumericValue value);

    INumericValue GetPart();

    void SetPart(INumericValue value);
}
