internal sealed partial class GrammarParser2 : OperatorWrapper {
    private sealed partial class ExpressionNode : ItemPair {
        /// <summary>
        /// Stores the given key in slotValue48 with no checks, so null is accepted.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value) {
            slotValue48 = value;
        }
    }
    /// <summary>
    /// Keeps its key in one private field, read by GetKey and replaced by SetKey.
    /// </summary>
    private sealed class InListNode : ItemPair {
        /// <summary>
        /// Holds the key and stays null until SetKey runs.
        /// </summary>
        private object slotValue49;
        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey() {
            return slotValue49;
        }
        /// <summary>
        /// Replaces any earlier key; null is stored as given.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value) {
            slotValue49 = value;
        }
    }
}
