/*
 * Integer division step for the expression evaluator. It declares two azz arguments and fetches
 * both from the context. A zero divisor signals a new baa error object; otherwise the quotient is
 * handed back to the context.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class DivideOperation : eqm {
    private bool argumentTypesInitialized = false;

    public DivideOperation() {
        if (!argumentTypesInitialized) {
            InitializeArgumentTypes();
            argumentTypesInitialized = true;
        }
    }

    public DivideOperation(SerializationInfo info, StreamingContext context) {
    }

    public override string GetTypeName() {
        return StringTable.bjbg(391234068);
    }

    private void InitializeArgumentTypes() {
        dbrt = new Type[2] {
            typeof(azz),
            typeof(azz)
        };
    }

    /// <summary>
    /// The first value fetched is the divisor and the second the dividend. C# integer division
    /// truncates toward zero, so -7 / 2 gives -3. Always reports success.
    /// </summary>
    public override bool Evaluate(BrushContext context) {
        azz divisor = context.__n51915564816fdc45f4f7ff52();
        azz dividend = context.__n51915564816fdc45f4f7ff52();
        if (divisor.__n66356803ee0d0a5c0679969a() == 0) {
            shy.eneu(context, new baa());
        }
        else {
            int n = dividend.__n66356803ee0d0a5c0679969a()
                    / divisor.__n66356803ee0d0a5c0679969a();
            context.__n17e7d4c6d3473dfd7653e068(n);
        }

        return true;
    }
}
