/*
 * Surrogate registered for the fyc type. Its Validate takes an fyc from the evaluation context,
 * passes it straight back to the context and always reports success.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypedItemSurrogate : LazyComponentBase
{

    private bool initialized = false;


    public TypedItemSurrogate()
    {
        // initialized starts false, so every parameterless construction runs Initialize and
        // registers fyc.
        if (!this.initialized)
        {
            this.Initialize();
            this.initialized = true;
        }
    }

    public TypedItemSurrogate(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetSurrogateName()
    {
        return StringTable.agcb(1671398120);
    }

    private void Initialize()
    {
        bvvl = new Type[] { typeof(fyc) };
    }

    public override bool Validate(IEvaluationContext context)
    {
        fyc item = context.__n4e059133f95cf7fcf8dc04d2();
        context.__n9cb3fa5f22c593f83339e053(item);
        return true;
    }
}
