/// <summary>
/// Stack operation that replaces the top number with its negation.
/// </summary>
[System.Serializable]
internal sealed class NegateOperation : ComponentHost {
    private bool initialized;

    public NegateOperation() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetDisplayName() {
        return StringTable5.Lookup(-844875786);
    }

    private void InitializeTypes() {
        coxn = new System.Type[] { typeof(ActionTypeBase) };
    }

    public override bool ThrowUnsupported(EvalStack ctx) {
        // Only an IntegerValue takes the int path, so 5 becomes the int -5. Any other operand is
        // read as a double, so 2.5 becomes -2.5.
        if (ctx.MatchesTypes(typeof(IntegerValue))) {
            int int32 = -ctx.PeekAsIntValue().GetInt();
            ctx.Push(int32);
        } else {
            double num = -ctx.PeekAsDoubleValue().__n239081240f4a52041fe794af();
            ctx.Push(num);
        }

        return true;
    }
}
