/*
 * Surrogate that rebuilds an array of ResultValue items from the evaluation context for the ncp
 * type it registers, then hands the resulting wzm back through the context.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ArrayItemSurrogate : ifo
{

    private bool initialized = false;


    public ArrayItemSurrogate()
    {
        // initialized is always false when a constructor starts, so every parameterless
        // construction runs Initialize; the deserialization constructor skips it.
        if (!this.initialized)
        {
            this.Initialize();
            this.initialized = true;
        }
    }

    public ArrayItemSurrogate(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetSurrogateName()
    {
        return StringTable.agcb(1671183386);
    }

    private void Initialize()
    {
        bvvl = new Type[] { typeof(ncp) };
    }

    public override bool ReadObject(IEvaluationContext context)
    {
        ncp array = context.__n76a46ef1f10bf1160e78421b();
        bool flag = array.__n911855269ad734ed97b917ae() < 0;

        // A negative count goes to ResultValue.bvvq with a new lrk instead of building an array.
        if (flag)
        {
            ResultValue.bvvq(context, new lrk());
        }
        else
        {
            // Items are taken from the context last slot first. For a count of 3, the first value
            // taken lands in items[2] and the last in items[0].
            ResultValue[] items = new ResultValue[array.__n911855269ad734ed97b917ae()];
            int i = array.__n911855269ad734ed97b917ae() - 1;
            while (i >= 0)
            {
                ResultValue item = context.__n62685d1aa40ed9dbc2b77451();
                items[i] = item;
                i--;
            }
            context.__n8c6788b4dde4d0d59716cc80(new wzm(items, context.__n20fc0b12f3444650233069e7()));
        }
        return true;
    }
}
