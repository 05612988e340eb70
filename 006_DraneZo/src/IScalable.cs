/*
 * Scales a CompositeNode4 either by a single float or by a GraphicsPath2.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IScalable {
    void Scale(CompositeNode4 p0, float p1);
    void Scale(CompositeNode4 p0, GraphicsPath2 p1);
}
