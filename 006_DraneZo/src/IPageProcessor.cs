/*
 * Processes one DraneZo.Page together with its OperatorCollection and Resources in a single call.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IPageProcessor {
    void Process(DraneZo.Page p0, DraneZo.OperatorCollection p1, DraneZo.Resources p2);
}
