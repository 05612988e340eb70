/*
 * Rounds the numeric argument to a whole number and pushes it back as an int when the
 * IntegerValue6 check passes, otherwise as a double.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
sealed class RoundedValueConverter : BuiltinObjectList
{
    bool initialized = false;

    public RoundedValueConverter()
    {
        if (initialized == false)
        {
            Initialize();
            initialized = true;
        }
    }

    public RoundedValueConverter(SerializationInfo info, StreamingContext context)
    {

    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580454572);
    }

    void Initialize()
    {
        allowedTypes = new System.Type[] { typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        NumericValue3 value = context.PeekDnh();
        // Math.Round with no mode rounds midpoints to even, so 2.5 gives 2 and 3.5 gives 4 before
        // the cast to long.
        long rounded = (long)(Math.Round(value.ToDouble()));

        if (context.__neda80eac4ea34327848de079(typeof(IntegerValue6)))
        {
            context.__n72e6ed4ee229fc2652542484((int)rounded);
        }
        else
        {
            context.__n72e6ed4ee229fc2652542484((double)rounded);
        }

        return true;
    }
}
