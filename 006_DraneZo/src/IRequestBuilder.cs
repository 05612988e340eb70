/*
 * Creates an AnnotationCollection2 from a string and a LayoutSlot, and validates an integer,
 * string and FontTableKind combination.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IRequestBuilder {
    AnnotationCollection2 Create(string p0, LayoutSlot p1);
    bool Validate(int p0, string p1, FontTableKind p2);
}
