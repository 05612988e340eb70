/*
 * Accepts 16-bit short values one at a time through Write.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IShortSink {
    void Write(short p0);
}
