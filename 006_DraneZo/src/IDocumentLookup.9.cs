/// <summary>
/// Finds one element by id under the DOM name getElementById, with its result marked nullable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Full)]
internal interface IDocumentLookup
{
    [DomName("getElementById")]
    [NullableHint]
    Element2 GetElementById(string id);
}
