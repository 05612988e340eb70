/*
 * Script object whose thirteen native methods each apply one basic object operation to a target
 * object. The operations are call, construct, property define, delete, get, has and set,
 * own-descriptor and own-keys queries, extensibility checks and changes, and prototype get and
 * set. Each method reads its inputs through ArgumentHelper.At and checks that the target has the
 * right kind with ErrorReporter. It then forwards to the target's own method or to the realm's
 * object and array functions. The shared scope supplies error reporting, argument-list conversion
 * and the realm.
 */
using System.Collections.Generic;

internal sealed class ValueFunctionTable : ScriptObject
{
    private Scope scope;

    internal ValueFunctionTable(BindingContext context, Scope scope, FunctionTable functionTable) : base(context)
    {
        this.scope = scope;
        sourceModel = functionTable;
    }

    protected override void CreateDescriptors()
    {
        // Holds the thirteen named methods; the tag entry goes into a separate keyed set below.
        DescriptorSet descriptors = new DescriptorSet(14, false);
        // The number passed to each NativeFunction is its declared length. Optional trailing
        // inputs, such as construct's new target and the receiver of get and set, are not counted.
        descriptors[(PropertyKey)StringTable.Lookup(-1427970355)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427970355), Apply, 3, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223637)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223637), Construct, 2, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082267)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1428082267), DefineProperty, 3, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223684)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223684), DeleteProperty, 2, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1427308506)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427308506), GetProperty, 2, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223703)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223703), GetOwnPropertyDescriptor, 2, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082296)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1428082296), GetPrototypeOf, 1, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1427435946)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427435946), HasProperty, 2, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223743)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223743), IsExtensible, 1, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223643)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223643), OwnKeys, 1, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223767)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223767), PreventExtensions, 1, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1427435944)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1427435944), SetProperty, 3, ValueFlags.Configurable), true, false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1426223672)] = new Binding(new NativeFunction(GetContext(), StringTable.Lookup(-1426223672), SetPrototypeOf, 2, ValueFlags.Configurable), true, false, true);
        SetDescriptors(descriptors);

        // The tag entry is keyed by Keys.Tag rather than by a string, so it goes through
        // SetKeyedDescriptors instead of the main set.
        DescriptorBuilder keyed = new DescriptorBuilder(1);
        keyed[Keys.Tag] = new Binding((ScriptValue)StringTable.Lookup(-1427627040), false, false, true);
        SetKeyedDescriptors(keyed);
    }

    private ScriptValue Apply(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptValue target = ArgumentHelper.At(arguments, 0);
        ScriptValue thisArgument = ArgumentHelper.At(arguments, 1);
        ScriptValue argumentList = ArgumentHelper.At(arguments, 2);
        // A non-callable target raises a type error before the argument list is built.
        if (!target.IsCallable())
        {
            ErrorReporter.ThrowTypeError(scope, null);
        }
        // Turns the third argument into a plain array, which becomes the argument array of the
        // invocation.
        ScriptValue[] values = CallContext.CreateList(scope, argumentList, null);
        return ((ScriptCallable)target).Invoke(thisArgument, values);
    }

    private ScriptValue Construct(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // The target is checked as a constructor first. The new target defaults to the first
        // argument when no third one is given, and it is checked too, but that second result is
        // discarded.
        ScriptFunctionValue target = ScriptValue.AsConstructor(bindingContext, ArgumentHelper.At(arguments, 0));
        ScriptValue newTarget = ArgumentHelper.At(arguments, 2, arguments[0]);
        ScriptValue.AsConstructor(bindingContext, newTarget);
        // The argument list is converted only after both constructor checks have run.
        ScriptValue[] values = CallContext.CreateList(scope, ArgumentHelper.At(arguments, 1), null);
        return target.CreateInstance(values, newTarget);
    }

    private ScriptValue DefineProperty(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198406));
        }
        ScriptValue key = ArgumentHelper.At(arguments, 1);
        ScriptValue attributes = ArgumentHelper.At(arguments, 2);
        // The key is converted before the attributes object is turned into a Binding.
        ScriptValue propertyKey = KeyResolver.ToKey(key);
        Binding binding = Binding.FromObject(scope, attributes);
        return (ScriptValue)target.ResolveMember(propertyKey, binding);
    }

    private ScriptValue DeleteProperty(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198348));
        }
        ScriptValue propertyKey = KeyResolver.ToKey(ArgumentHelper.At(arguments, 1));
        // The bool result of Remove is mapped to the script's true and false values; has-property
        // below does the same with Contains.
        if (target.Remove(propertyKey))
        {
            return Arguments.True;
        }
        return Arguments.False;
    }

    private ScriptValue HasProperty(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198330));
        }
        ScriptValue propertyKey = KeyResolver.ToKey(ArgumentHelper.At(arguments, 1));
        if (target.Contains(propertyKey))
        {
            return Arguments.True;
        }
        return Arguments.False;
    }

    private ScriptValue SetProperty(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptValue value = ArgumentHelper.At(arguments, 0);
        ScriptValue propertyKey = KeyResolver.ToKey(ArgumentHelper.At(arguments, 1));
        ScriptValue newValue = ArgumentHelper.At(arguments, 2);
        // The receiver defaults to the target value when no fourth argument is given.
        ScriptValue receiver = ArgumentHelper.At(arguments, 3, value);
        // Here the key is converted before the target's type is checked; get-property below checks
        // the target first.
        ScriptObject target = value as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198291));
        }
        return (ScriptValue)target.Assign(propertyKey, newValue, receiver);
    }

    private ScriptValue GetProperty(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptValue value = ArgumentHelper.At(arguments, 0);
        ScriptObject target = value as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198220));
        }
        // The receiver defaults to the target when the third argument is absent, and the key is
        // converted after the check.
        ScriptValue receiver = ArgumentHelper.At(arguments, 2, value);
        ScriptValue propertyKey = KeyResolver.ToKey(ArgumentHelper.At(arguments, 1));
        return target.Read(propertyKey, receiver);
    }

    private ScriptValue GetOwnPropertyDescriptor(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Only the object check happens here. The full arguments array is then handed to the
        // realm's object functions with Undefined as the receiver, and those functions read the
        // target and key themselves.
        if (!ValueChecker.IsObject(ArgumentHelper.At(arguments, 0)))
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198189));
        }
        return scope.GetRealm().GetObjectFunctions().GetOwnDescriptor(ScriptValue.Undefined, arguments);
    }

    private ScriptValue OwnKeys(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198220));
        }
        // Collects both string and symbol keys and wraps them in a new script array built by the
        // realm's array functions.
        List<ScriptValue> keys = target.GetOwnKeys(SymbolKind.String | SymbolKind.Symbol);
        CellPosition result = scope.GetRealm().GetArrayFunctions().CreateFromList<ScriptValue>(keys);
        return result;
    }

    private ScriptValue IsExtensible(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198121));
        }
        // Returns CanExtend's result converted to a script value; prevent-extensions below does
        // the same with DisallowExtensions.
        return (ScriptValue)target.CanExtend();
    }

    private ScriptValue PreventExtensions(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198105));
        }
        return (ScriptValue)target.DisallowExtensions();
    }

    private ScriptValue GetPrototypeOf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        if (!ValueChecker.IsObject(ArgumentHelper.At(arguments, 0)))
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198020));
        }
        // Delegates in the same way as the own-descriptor query, passing the whole arguments
        // array.
        return scope.GetRealm().GetObjectFunctions().GetPrototype(ScriptValue.Undefined, arguments);
    }

    private ScriptValue SetPrototypeOf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        ScriptObject target = ArgumentHelper.At(arguments, 0) as ScriptObject;
        if (target == null)
        {
            ErrorReporter.ThrowTypeError(scope, StringTable.Lookup(-1426198002));
        }
        ScriptValue prototype = ArgumentHelper.At(arguments, 1);
        // The new prototype must be an object or null. For example, null is accepted, while 5
        // raises a type error whose message includes the formatted value.
        if (!ValueChecker.IsObject(prototype) && !ValueChecker.IsNull(prototype))
        {
            ErrorReporter.ThrowTypeError(scope, string.Format(StringTable.Lookup(-1426196122), prototype));
        }
        // The result of ChangePrototype is returned as a script value, so a refused change is
        // reported to the caller rather than thrown here.
        return (ScriptValue)target.ChangePrototype(prototype);
    }
}
