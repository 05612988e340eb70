/*
 * Resolves calls made on ArgumentList values by name. RegisterFunctions announces thirteen
 * function names and one read-only member for that type. ResolveFunction unwraps the target and
 * dispatches on the name. Several names share a behaviour, and four single-letter names return
 * undefined. Any name that reaches the end without a match, including null, raises an
 * EvaluationException.
 */
using System;

internal sealed partial class FunctionRegistry : ConstantMapperBase
{
    static FunctionRegistry()
    {
        TargetType = typeof(ArgumentList);
    }

    public override void RegisterFunctions()
    {
        AddFunction(StringTable.Lookup(-1426149730));
        AddFunction(StringTable.Lookup(-1426149748));
        AddFunction(StringTable.Lookup(-1426149697));
        AddFunction(StringTable.Lookup(-1427160243));
        AddFunction(StringTable.Lookup(-1427161088));
        AddFunction(StringTable.Lookup(-1426149719));
        AddFunction(StringTable.Lookup(-1426149669));
        AddFunction(StringTable.Lookup(-1426149685));
        AddFunction(StringTable.Lookup(-1426149638));
        AddFunction(StringTable.Lookup(-1426149655));
        AddFunction(StringTable.Lookup(-1427160750));
        AddFunction(StringTable.Lookup(-1427160138));
        AddFunction(StringTable.Lookup(-1427160157));
        AddMember(StringTable.Lookup(-1428000563), Arity.ReadOnly);
    }

    public override Type GetTargetType()
    {
        return TargetType;
    }

    /// <summary>
    /// The target is cast to ArgumentList without a check, so any other unwrapped type throws
    /// InvalidCastException.
    /// </summary>
    protected override CallResult ResolveFunction(string name, CallResult target, CallResult[] arguments)
    {
        ArgumentList list = (ArgumentList)target.Unwrap();
        if (name != null)
        {
            // Single-character names are tested before the longer ones. Letters other than these
            // four fall through to the exception.
            if (name.Length == 1)
            {
                switch (name[0])
                {
                    case 'h':
                    case 'w':
                    case 'x':
                    case 'y':
                        return ReturnUndefined();
                }
            }
            else if (name == StringTable.Lookup(-1426149730) || name == StringTable.Lookup(-1427161088))
            {
                // An empty list returns undefined before arguments[0] is touched, so a missing
                // argument is only read when the list has items.
                if (!list.HasItems())
                {
                    return ReturnUndefined();
                }

                // The first argument's value must be a FunctionArgument, because the cast is
                // unchecked.
                return ReturnValue(list.GetItem((FunctionArgument)arguments[0].GetValue()));
            }
            else if (name == StringTable.Lookup(-1426149748) || name == StringTable.Lookup(-1426149669))
            {
                // Both names return the count, whether or not the list is empty.
                return ReturnValue(list.GetCount());
            }
            else if (name == StringTable.Lookup(-1426149697) || name == StringTable.Lookup(-1426149685))
            {
                if (!list.HasItems())
                {
                    return ReturnUndefined();
                }

                return ReturnValue(list.FindItem((FunctionArgument)arguments[0].GetValue()));
            }
            else if (name == StringTable.Lookup(-1426149719) || name == StringTable.Lookup(-1426149638) ||
                     name == StringTable.Lookup(-1426149655))
            {
                // These three names are accepted but always yield undefined.
                return ReturnUndefined();
            }
            else if (name == StringTable.Lookup(-1426149632))
            {
                return ReturnBoolean(list.HasItems());
            }
        }

        throw new EvaluationException(StringTable.Lookup(-1426150139));
    }
}
