/*
 * Registers ActionTypeBase as its one type and, when run on a stack, floors the top value read as
 * a double and pushes it back as an int or a double.
 */
using System;

[ System.Serializable]
internal sealed class NumberSurrogate : ComponentHost {
    private bool initialized;

    public NumberSurrogate() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetKindName() {
        return StringTable5.Lookup( -845029361);
    }

    private void InitializeTypes() {
        coxn = new System.Type[]{typeof(ActionTypeBase)};
    }

    public override bool ThrowUnsupported(EvalStack a) {
        // Math.Floor rounds down, so 3.7 gives 3 and -3.2 gives -4.
        double b = Math. Floor ( a. PeekAsStringValue().AsDouble());
        if (a.MatchesTypes(typeof(IntegerValue))) {
            a.Push((int) b);
        }
        else {
            a.Push(b);
        }
        return true;
    }
}
