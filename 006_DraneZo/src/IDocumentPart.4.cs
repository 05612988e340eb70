/// <summary>
/// Describes a named document part with a weight, kind, visibility, child items, layout and style,
/// each reached through a get and set pair; CreateChild makes a new part from either a name or an
/// item list.
/// </summary>
internal interface IDocumentPart : ISeries, System.IDisposable { float GetWeight(); void SetWeight(float weight); AlignmentService.qj GetPartKind(); void SetKind(AlignmentService.qj kind); bool GetVisible(); void SetVisible(bool visible); string GetName(); void SetName(string name); System.Collections.Generic.IList<ChildElement2> GetItems(); void SetItems(System.Collections.Generic.IList<ChildElement2> items); tzm GetLayout(); void SetLayout(tzm layout); IFontMetrics GetStyle(); void SetStyle(IFontMetrics style); IDocumentPart CreateChild(string name); IDocumentPart CreateChild(System.Collections.Generic.List<ChildElement2> items); }
