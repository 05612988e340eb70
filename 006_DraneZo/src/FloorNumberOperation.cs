/*
 * Floors a single jxc number fetched from the context and hands the result back. It is passed as
 * an int when the context's check against azz succeeds and as a double otherwise.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FloorNumberOperation : eqm {
    private bool argumentTypesInitialized = false;

    public FloorNumberOperation() {
        if (!argumentTypesInitialized) {
            InitializeArgumentTypes();
            argumentTypesInitialized = true;
        }
    }

    public FloorNumberOperation(SerializationInfo info, StreamingContext context) {
    }

    public override string GetTypeName() {
        return StringTable.bjbg(391233117);
    }

    private void InitializeArgumentTypes() {
        dbrt = new Type[1] {
            typeof(jxc)
        };
    }

    public override bool Evaluate(BrushContext context) {
        jxc number = context.__n9c78489ffaa2070009c14433();
        // Math.Floor rounds toward negative infinity: 2.7 becomes 2 and -2.5 becomes -3, so the
        // later int cast has no fraction left to drop for in-range values.
        double num = Math.Floor(number.__n1b2ab458b3041f94cd683859());
        if (context.__nd5a2c847e0f126ffb6904298(typeof(azz))) {
            context.__n17e7d4c6d3473dfd7653e068((int)num);
        }
        else {
            context.__n17e7d4c6d3473dfd7653e068(num);
        }

        return true;
    }
}
