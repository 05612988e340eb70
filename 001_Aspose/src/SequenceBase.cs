internal abstract partial class SequenceBase : global::System.Collections.IEnumerable {
    [global::System.Reflection.DefaultMember("Item")]
    private sealed partial class SubSequence : SequenceBase {
        /// <summary>
        /// Holds the parent sequence with a start offset and an item count.
        /// </summary>
        internal SubSequence(SequenceBase c, int e, int g) {
            source = c;
            offset = e;
            length = g;
        }
        /// <summary>
        /// Enumeration is handed to the parent's EnumerateRange for that offset and length.
        /// </summary>
        public override global::System.Collections.IEnumerator GetEnumerator() => source.EnumerateRange(offset, length);
    }
}
