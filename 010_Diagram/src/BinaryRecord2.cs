/*
 * A repeatable labeled record. Resolving it packs its numeric arguments into one array state, and
 * applying it pushes the record itself onto the state stack.
 */
using System;
using System.Runtime.CompilerServices;

internal class BinaryRecord2 : LabeledRecord
{
    public BinaryRecord2(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231453920), 16543)
    {
    }

    public BinaryRecord2(byte[] data, int offset, string label, int flags)
        : base(data, offset, label, flags)
    {
    }

    public BinaryRecord2(int code, string label, int flags)
        : base(code, label, flags)
    {
    }

    public BinaryRecord2()
        : this(8, StringTable.GetString2(-231453920), 16543)
    {
    }

    [SpecialName]
    public override bool IsRepeatable()
    {
        return true;
    }

    /// <summary>
    /// Builds an array with one double per argument; zero arguments give an empty array. At the
    /// first argument whose ukf is not NumberKind.Number, ukd is called with NumberKind.Error and
    /// the loop stops, so the later slots stay 0.
    /// </summary>
    public override TransformState Resolve(params TransformState[] args)
    {
        var result = new TransformState(NumberKind.Array);
        result.ukd(new double[args.Length]);
        for (var i = 0; i < args.Length; i++)
        {
            var arg = args[i];
            if (arg.ukf() == NumberKind.Number)
            {
                result.uke()[i] = arg.ukd();
                continue;
            }
            result.ukd(NumberKind.Error);
            break;
        }
        return result;
    }

    public override void ApplyTo(ItemCollection3 items, StateStack stack)
    {
        stack.Push(this);
    }
}
