/*
 * Provides two native functions, Parse and Stringify, which Configure registers under StringTable
 * names together with one attribute. Parse turns its first argument into a string and parses it.
 * When the second argument qualifies as a reviver, the result is stored under a fresh root key.
 * Internalize then walks it depth first, so the reviver can replace or remove each nested entry
 * before its parent is handled.
 */
using System;

internal sealed partial class NestedValueResolver : dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd {
    internal NestedValueResolver(Context context, ExecutionAgent agent, FunctionLibrary2 library) : base(context)
    {
        bnzm = agent;
        owner = library;
    }

    protected override void Configure()
    {
        // Arities 2 and 3 match the number of arguments Parse and Stringify read.
        BindingTable functions = new BindingTable(2, false);
        functions[StringTable.foup(618876698)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(618876698), new Func<Value, Value[], Value>(Parse), 2, BindingMode.Builtin), new bool?(true), new bool?(false), new bool?(true));
        functions[StringTable.foup(620521676)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(620521676), new Func<Value, Value[], Value>(Stringify), 3, BindingMode.Builtin), new bool?(true), new bool?(false), new bool?(true));
        hkxx(functions);
        AttributeList attributes = new AttributeList(1);
        attributes[AttributeKeys.edcw] = new CellValue(StringTable.foup(620525672), new bool?(false), new bool?(false), new bool?(true));
        hkxy(attributes);
    }

    private static Value Internalize(Value holder, Value key, ChildElement reviver)
    {
        // Children of this value are rewritten in place, and this same object is handed to the
        // reviver at the end.
        Value value = holder.fxug(key);
        dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd target = value as dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd;
        if (target != null)
        {
            if (target.__n1c7d91f4cd111c81ed0476f6())
            {
                ulong index = 0UL;
                // Entries 0 to length-1 are visited by index; for length 2 the keys are built from
                // 0 and 1.
                ulong length = NumberMath.asfz(target.fxug(rsg.ejct));
                while (index < length)
                {
                    Value indexKey = StringValue2.dpdk(index);
                    Value element = Internalize(target, indexKey, reviver);
                    // A result matching cswi removes the key instead of storing it.
                    if (Comparer.cswi(element))
                        target.__n7d3f9d4f39f286f545d7a062(indexKey);
                    else
                        target.hkys(indexKey, element);
                    index++;
                }
            }
            else
            {
                foreach (Value propertyKey in target.hkyy(default(dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd.abye)))
                {
                    Value element = Internalize(target, propertyKey, reviver);
                    if (Comparer.cswi(element))
                        target.__n7d3f9d4f39f286f545d7a062(propertyKey);
                    else
                        target.hkys(propertyKey, element);
                }
            }
        }
        // The reviver runs with holder as its this value and (key, value) as arguments, and only
        // after every child is done.
        return reviver.__ndd525d1c6d43bbd78662f74f(holder, new Value[] {key, value});
    }

    private Value Parse(Value thisValue, Value[] arguments)
    {
        string text = NumberMath.asgw(ArgumentHelper.eyqe(arguments, 0));
        Value reviver = ArgumentHelper.eyqe(arguments, 1);
        Value result = new yuy(Globals).gftp(text);
        if (reviver.__n14cf34de399a0110239b0ab3())
        {
            dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd root = bnzm.bppq().dwje().bmmu(ArgumentHelper.eyqc);
            StringValue2 rootKey = StringValue2.dpcr;
            // The root object only holds the parsed result, which gives Internalize a holder for
            // the top level.
            root.hkyt(rootKey, result);
            return Internalize(root, rootKey, (ChildElement)(object)reviver);
        }
        return result;
    }

    private Value Stringify(Value thisValue, Value[] arguments)
    {
        Value value = ArgumentHelper.eyqe(arguments, 0);
        Value replacer = ArgumentHelper.eyqe(arguments, 1);
        Value space = ArgumentHelper.eyqe(arguments, 2);
        // Value.fxtt is returned only when both value and replacer match cswi; every other case
        // goes to atxr.
        if (Comparer.cswi(value))
            if (Comparer.cswi(replacer))
                return Value.fxtt;
        return new cdj(Globals).atxr(value, replacer, space);
    }
}
