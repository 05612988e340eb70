/*
 * Provides two native functions, Parse and Stringify, plus a symbol-keyed string value. Parse
 * converts its first argument to text and parses it with Query. When the second argument is
 * callable, Parse wraps the result in a fresh object under the empty key and walks it with Revive.
 * Stringify hands its three arguments to JsonSerializer3, except when both the value and the
 * replacer are undefined.
 */
using System;

internal sealed class TreeTraversal : ArrayObject
{
    private readonly ContextState state;

    internal TreeTraversal(Context6 context, ContextState state, ObjectPrototype prototype) : base(context)
    {
        this.state = state;
        this.prototype = prototype;
    }

    protected override void DefineMembers()
    {
        var properties = new ArgumentList(2, false);
        properties[(CachedString)StringDecoder2.GetString(1580888909)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1580888909), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Parse), 2, BindingFlags2.Configurable), true, false, true);
        properties[(CachedString)StringDecoder2.GetString(1579489302)] = new ValueDescriptor(new CallbackFunction(GetRealm(), StringDecoder2.GetString(1579489302), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(Stringify), 3, BindingFlags2.Configurable), true, false, true);
        SetProperties(properties);
        var symbols = new ExportTable(1);
        symbols[NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.GetString(1579485666), false, false, true);
        SetSymbols(symbols);
    }

    /// <summary>
    /// Walks the tree depth-first, reviving children before their parent. For parsed text
    /// {"a":[1]}, the reviver sees key "0" inside the array first, then "a", and finally the empty
    /// root key.
    /// </summary>
    private static ScriptValue2 Revive(ScriptValue2 holder, ScriptValue2 key, IColorMixer reviver)
    {
        ScriptValue2 value = holder.Get(key);
        var obj = value as ArrayObject;
        if (obj != null)
        {
            if (obj.IsArray())
            {
                // The array length is read once before the loop, so the walk covers indexes 0 to
                // length-1 as they stood at that point.
                ulong length = Checks.ToLength(obj.Get((ScriptValue2)BindFlags.Length));
                for (ulong i = 0ul; i < length; i++)
                {
                    var index = InternedText.FromULong(i);
                    var newElement = Revive(obj, index, reviver);
                    // A reviver that returns undefined removes the property; any other result
                    // replaces it in place.
                    if (BigNumberHelper.IsUndefined(newElement))
                    {
                        obj.Delete(index);
                    }
                    else
                    {
                        obj.SetProperty(index, newElement);
                    }
                }
            }
            else
            {
                // Non-array objects are walked over the keys GetOwnKeys returns in Default mode.
                foreach (ScriptValue2 propertyKey in obj.GetOwnKeys(ArrayObject.ResolveMode.Default))
                {
                    var newElement = Revive(obj, propertyKey, reviver);
                    if (BigNumberHelper.IsUndefined(newElement))
                    {
                        obj.Delete(propertyKey);
                    }
                    else
                    {
                        obj.SetProperty(propertyKey, newElement);
                    }
                }
            }
        }
        // The reviver runs with the holder as its this value, receiving the key and the value
        // whose children were already replaced in place.
        return reviver.Mix(holder, new ScriptValue2[] { key, value });
    }

    private ScriptValue2 Parse(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        string text = Checks.ToText(MfnArrayExtensions.ElementAt(args, 0));
        var reviver = MfnArrayExtensions.ElementAt(args, 1);
        var query = new Query(engine);
        ScriptValue2 unfiltered = query.Parse(text);
        if (reviver.IsCallable())
        {
            // A fresh object from the realm's object constructor holds the parsed value under the
            // empty key, so the final reviver call receives that empty key.
            ArrayObject root = state.GetConfig().GetObjectConstructor().Construct(MfnArrayExtensions.Empty);
            InternedText rootName = InternedText.Empty;
            root.CreateDataProperty(rootName, unfiltered);
            // The callable reviver is cast to IColorMixer, which Revive uses to invoke it.
            return Revive(root, rootName, (IColorMixer)reviver);
        }
        return unfiltered;
    }

    private ScriptValue2 Stringify(ScriptValue2 thisObj, ScriptValue2[] args)
    {
        var value = MfnArrayExtensions.ElementAt(args, 0);
        var replacer = MfnArrayExtensions.ElementAt(args, 1);
        var space = MfnArrayExtensions.ElementAt(args, 2);
        // Undefined is returned directly only when both the value and the replacer are undefined;
        // an undefined value with a replacer still reaches the serializer.
        if (BigNumberHelper.IsUndefined(value))
        {
            if (BigNumberHelper.IsUndefined(replacer))
            {
                return ScriptValue2.Undefined;
            }
        }
        var serializer = new JsonSerializer3(engine);
        return serializer.Evaluate(value, replacer, space);
    }
}
