/*
 * Turns a script value into JSON text in a MessageBuilder. Evaluate reads the optional replacer
 * and space arguments, stores the value in a fresh wrapper object under the empty key and hands
 * that key to SerializeProperty, which calls GetValue and then writes a literal or descends into
 * WriteArray or WriteObject; these call SerializeProperty again for each element or member. The
 * gap, indent, replacer, propertyList and cycleGuard fields are shared across that recursion, with
 * indent saved and restored around each nested level. A skipped top-level value makes Evaluate
 * return dpwy instead of text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;

internal sealed partial class JsonSerializer3
{
    /// <summary>
    /// Key of the method looked up on each candidate value in GetValue; built once and shared by
    /// all instances.
    /// </summary>
    private static readonly InternedText methodKey =
        new InternedText(StringDecoder2.GetString(1580439732));

    private readonly Context6 context;
    /// <summary>
    /// Replaced by a new guard at the start of each Evaluate; WriteArray and WriteObject push each
    /// container before writing its children and pop it afterwards.
    /// </summary>
    private CycleGuard cycleGuard;
    /// <summary>
    /// Starts null; string concatenation treats null as empty, so the first nested level's indent
    /// is exactly gap.
    /// </summary>
    private string indent;
    /// <summary>
    /// Set only by ReadReplacer when the replacer argument is a readable array; when present,
    /// WriteObject takes its keys from here instead of from each object.
    /// </summary>
    private List<ScriptValue2> propertyList;

    /// <summary>
    /// Per-level indentation from GetGap; empty means compact output with no newlines or spaces
    /// after colons.
    /// </summary>
    private string gap = string.Empty;

    /// <summary>
    /// Stays dpwy unless ReadReplacer stores a value; GetValue calls it for every key whenever
    /// rtl.ewzz(replacer) is false.
    /// </summary>
    private ScriptValue2 replacer = ScriptValue2.dpwy;

    public JsonSerializer3(Context6 context) => this.context = context;

    public ScriptValue2 Evaluate(ScriptValue2 value) =>
        this.Evaluate(value, ScriptValue2.dpwy, ScriptValue2.dpwy);

    public ScriptValue2 Evaluate(ScriptValue2 value, ScriptValue2 replacerArgument, ScriptValue2 space)
    {
        cycleGuard = new CycleGuard(context);

        // A cached value with no replacer argument returns dpwy at once, before replacer or space
        // are read.
        if (value.IsCached())
        {
            if (ReferenceEquals(replacerArgument, ScriptValue2.dpwy))
                return ScriptValue2.dpwy;
        }

        this.ReadReplacer(replacerArgument);

        gap = GetGap(space);

        // Placing the value under the empty key lets the top-level value go through the same
        // GetValue path, method and replacer included, as every nested property.
        ArrayObject wrapper = context.fiuc().dasf().glys().bglv(MfnArrayExtensions.chwy);
        wrapper.SetStatus(InternedText.Empty, new ValueDescriptor(value,
            BindingFlags2.Writable | BindingFlags2.Enumerable | BindingFlags2.Configurable));

        MessageBuilder builder = new MessageBuilder(0);

        string result;
        // builder.ToString() runs in finally even when SerializeProperty throws or reports
        // Skipped; on Skipped that text is discarded and dpwy returned.
        try
        {
            if (this.SerializeProperty(InternedText.Empty, wrapper, ref builder) == WriteResult.Skipped)
                return ScriptValue2.dpwy;
        }
        finally
        {
            result = builder.ToString();
        }

        return new InternedText(result);
    }

    private void ReadReplacer(ScriptValue2 value)
    {
        // Any argument that is not an ArrayObject leaves both replacer and propertyList unset.
        if (!(value is ArrayObject array))
            return;

        // A cached ArrayObject is kept as the replacer itself; GetValue later casts it to
        // IColorMixer and calls it.
        if (array.IsCached())
        {
            replacer = value;
            return;
        }

        if (array.CanWrite())
        {
            // Each element becomes a name through whichever rtl check matches; wrapper objects
            // count only when they are StringObject or NumberNode.
            propertyList = new List<ScriptValue2>();
            uint count = array.__nd648bcfb2af5b26097544f09();

            for (int index = 0; index < count; index++)
            {
                InternedText key = InternedText.FromInt(index);
                ScriptValue2 element = value.dpxl(key);
                ScriptValue2 name = ScriptValue2.dpwy;
                if (rtl.exah(element))
                    name = element;
                else if (rtl.exai(element))
                    name = (ScriptValue2)Checks.gapq(element);
                else if (rtl.exag(element))
                {
                    if (element is StringObject || element is NumberNode)
                        name = (ScriptValue2)Checks.gapq(element);
                }

                // Names that stay ewzz are dropped, and a name List.Contains already finds is not
                // added again, so the list keeps first-occurrence order.
                if (!rtl.ewzz(name) && !propertyList.Contains(name))
                    propertyList.Add(name);
            }
        }
    }

    private static string GetGap(ScriptValue2 space)
    {
        // Wrapper objects are first unwrapped to a number or string according to their fkmq type.
        if (rtl.exag(space))
        {
            ArrayObject obj = rtl.exar(space);
            if (obj.fkmq() == ScriptValueType.Number)
                space = (ScriptValue2)Checks.gaop((ScriptValue2)obj);
            else if (obj.fkmq() == ScriptValueType.String)
                space = Checks.gapu(obj);
        }

        if (rtl.exai(space))
        {
            // The count is capped at 10 and truncated: 3.7 gives three spaces, 25 gives ten, and
            // 0.5, zero, negatives and NaN give an empty gap.
            double count = ((CachedNumber)space).Value;
            if (count > 0)
                return new string(' ', (int)Math.Min(10, count));
            return string.Empty;
        }

        if (rtl.exah(space))
        {
            // Text gaps are cut to their first 10 chars; any other kind of value means no gap.
            string text = space.ToString();
            if (text.Length > 10)
                return text.Substring(0, 10);
            return text;
        }

        return string.Empty;
    }

    private WriteResult SerializeProperty(ScriptValue2 key, ScriptValue2 holder, ref MessageBuilder builder)
    {
        // Literal kinds are tested before containers; a value that matches no test, including a
        // cached ArrayObject, reports Skipped so the caller can omit or replace it.
        ScriptValue2 value = this.GetValue(key, holder);

        if (ReferenceEquals(value, ScriptValue2.dpwz))
        {
            // Same text that is written below for NaN and infinities and by WriteArray for skipped
            // elements.
            builder.drvu(StringDecoder2.GetString(1580709356));
            return WriteResult.Written;
        }

        if (rtl.exal(value))
        {
            builder.drvu(((CachedBoolean)value).cook ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535));
            return WriteResult.Written;
        }

        if (rtl.exah(value))
        {
            WriteQuotedString(value.ToString(), ref builder);
            return WriteResult.Written;
        }

        if (rtl.exai(value))
        {
            double number = ((CachedNumber)value).Value;

            // Printed through a long cast with the invariant culture, so the digits do not depend
            // on the thread culture.
            if (rtl.exak(value))
            {
                long integer = (long)number;
                builder.drvu(integer.ToString(CultureInfo.InvariantCulture));
                return WriteResult.Written;
            }

            if (!double.IsNaN(number) && !double.IsInfinity(number))
            {
                // Finite numbers accepted by Checks.gapr are printed through a long cast; all
                // other finite numbers are formatted by rwz.exxu.
                if (Checks.gapr(number))
                {
                    long integer = (long)number;
                    builder.drvu(integer.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    builder.drvu(rwz.exxu(number));
                }
                return WriteResult.Written;
            }
            builder.drvu(StringDecoder2.GetString(1580709356));
            return WriteResult.Written;
        }

        // Values passing exaj go to ThrowNotAllowed instead of being skipped.
        if (rtl.exaj(value))
            ThrowHelper2.ThrowNotAllowed(context.fiuc(), StringDecoder2.GetString(1579490234));

        // Only non-cached ArrayObjects are written as containers, split into array or object
        // output by IsArrayLike.
        if (value is ArrayObject obj && !obj.IsCached())
        {
            if (IsArrayLike(obj))
            {
                this.WriteArray(obj, ref builder);
                return WriteResult.Written;
            }

            this.WriteObject(obj, ref builder);
            return WriteResult.Written;
        }

        return WriteResult.Skipped;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private ScriptValue2 GetValue(ScriptValue2 key, ScriptValue2 holder)
    {
        ScriptValue2 value = holder.dpxl(key);

        // Fast path: with no replacer, a value whose dpxa code is at most 32 is returned without
        // method lookup or unwrapping.
        if ((int)value.dpxa <= 32 && rtl.ewzz(replacer))
            return value;

        // For values passing exaj or being a BigIntLiteral, a method missing on the value itself
        // is looked up through the context chain instead.
        bool isBigInt = value is BigIntLiteral || rtl.exaj(value);
        if (rtl.exag(value) | isBigInt)
        {
            ScriptValue2 method = value.dpxk(context.fiuc(), methodKey);

            if (rtl.ewzz(method) & isBigInt)
                method = context.fiuc().dasf().gmaf().cctl().dpxl(methodKey);

            // The method is called with the key only when it is an IColorMixer, and its result
            // replaces the value before the replacer sees it.
            if (rtl.exag(method) && rtl.exar(method) is IColorMixer callable)
                value = callable.Mix(value, MfnArrayExtensions.Identity(new ScriptValue2[] { Checks.gaps(key) }));
        }

        // The replacer receives the holder plus the key and current value, and whatever it returns
        // is what gets serialized, the top-level value included.
        if (!rtl.ewzz(replacer))
            value = ((IColorMixer)rtl.exar(replacer)).Mix(
                holder,
                MfnArrayExtensions.Identity(new ScriptValue2[] { Checks.gaps(key), value }));

        // Unwrapping runs last, so a NumberNode, StringObject, TypedValue2 or BigIntLiteral
        // returned by a method or the replacer is still converted before SerializeProperty tests
        // its type.
        if (rtl.exag(value))
        {
            if (value is NumberNode)
                value = (ScriptValue2)Checks.gaop(value);
            else if (value is StringObject)
                value = (ScriptValue2)Checks.gapq(value);
            else if (value is TypedValue2)
                value = ((TypedValue2)value).GetTarget();
            else if (value is BigIntLiteral)
                value = ((BigIntLiteral)value).GetValue();
        }
        return value;
    }

    /// <summary>
    /// Follows ProxyNode.csom recursively, so a proxy of a proxy of an ObjectSet is written as an
    /// array.
    /// </summary>
    private static bool IsArrayLike(ArrayObject obj) =>
        obj is ObjectSet || (obj is ProxyNode proxy && IsArrayLike(proxy.csom));

    [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
    private static void WriteQuotedString(string text, ref MessageBuilder builder)
    {
        int length = text.Length;
        // An empty string is written as one fixed piece instead of two separate quote chars.
        if (length == 0)
        {
            builder.drvu(StringDecoder2.GetString(1579489902));
            return;
        }

        builder.drvu('\"');
        // index is passed by ref because WriteEscapedChar moves it past the second half of a
        // surrogate pair.
        for (int index = 0; index < length; ++index)
            WriteEscapedChar(text, ref index, ref builder);
        builder.drvu('\"');
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void WriteEscapedChar(string text, ref int index, ref MessageBuilder builder)
    {
        // The seven named chars get fixed escape text first, so \n, \r, \t, \b and \f never reach
        // the generic control-char branch below.
        switch (text[index])
        {
            #region Escaped chars

            case '"':
                {
                    builder.drvu(StringDecoder2.GetString(1579551760));
                    break;
                }

            case '\\':
                {
                    builder.drvu(StringDecoder2.GetString(1580669046));
                    break;
                }

            case '\b':
                {
                    builder.drvu(StringDecoder2.GetString(1580497234));
                    break;
                }

            case '\f':
                {
                    builder.drvu(StringDecoder2.GetString(1580446556));
                    break;
                }

            case '\n':
                {
                    builder.drvu(StringDecoder2.GetString(1580709562));
                    break;
                }

            case '\r':
                {
                    builder.drvu(StringDecoder2.GetString(1580708164));
                    break;
                }

            case '\t':
                {
                    builder.drvu(StringDecoder2.GetString(1580708173));
                    break;
                }

            #endregion

            default:
                char current = text[index];

                // A valid high-low pair is copied as two chars and the loop index moves past both.
                if (char.IsSurrogatePair(text, index))
                {
                    builder.drvu(current);
                    builder.drvu(text[++index]);
                    break;
                }

                // Lone surrogates and other chars below space are written as a fixed prefix plus
                // their numeric code in a fixed format; U+001F, for example, has code 31.
                if (char.IsSurrogate(current) || current < ' ')
                {
                    builder.drvu(StringDecoder2.GetString(1580446551));
                    builder.drvu(((int)current).ToString(StringDecoder2.GetString(1580446574), CultureInfo.InvariantCulture));
                    break;
                }

                builder.drvu(current);
                break;
        }
    }

    private void WriteArray(ArrayObject array, ref MessageBuilder builder)
    {
        // Length comes from the elny property through Checks.gaoy, not from counting elements.
        uint length = Checks.gaoy(array.dpxl(BindFlags.elny));
        if (length == 0)
        {
            // Zero length writes one fixed string and never touches cycleGuard or indent.
            builder.drvu(StringDecoder2.GetString(1580707046));
            return;
        }

        cycleGuard.Push(array);
        string previousIndent = indent;
        if (gap.Length > 0)
            indent = indent + gap;

        bool written = false;
        for (int i = 0; i < length; ++i)
        {
            // The first element writes the opening bracket in place of a comma; with a two-space
            // gap at top level, elements 1 and 2 produce the lines '[', '  1,', '  2' and ']'.
            if (written)
                builder.drvu(',');
            else
                builder.drvu('[');
            if (gap.Length > 0)
            {
                builder.drvu('\n');
                builder.drvu(indent);
            }
            // A skipped element keeps its slot by writing the same text as dpwz, so later indexes
            // do not shift.
            if (SerializeProperty((ScriptValue2)i, (ScriptValue2)array, ref builder) == WriteResult.Skipped)
                builder.drvu(StringDecoder2.GetString(1580709356));
            written = true;
        }

        if (!written)
        {
            cycleGuard.Pop();
            indent = previousIndent;
            builder.drvu(StringDecoder2.GetString(1580707046));
            return;
        }

        // The closing bracket goes on its own line at the parent's indent.
        if (gap.Length > 0)
        {
            builder.drvu('\n');
            builder.drvu(previousIndent);
        }
        builder.drvu(']');

        cycleGuard.Pop();
        indent = previousIndent;
    }

    private void WriteObject(ArrayObject obj, ref MessageBuilder builder)
    {
        // A property list from the replacer supplies the keys for every object at every depth; own
        // keys are used only when there is none.
        MemberSet members = propertyList == null
            ? MemberSet.FromObject(obj)
            : MemberSet.FromList(propertyList);

        // No keys writes one fixed string without pushing onto cycleGuard.
        if (members.IsEmpty)
        {
            builder.drvu(StringDecoder2.GetString(1581224346));
            return;
        }

        cycleGuard.Push(obj);
        string previousIndent = indent;

        if (gap.Length > 0)
            indent += gap;

        bool written = false;
        for (int i = 0; i < members.Keys.Count; ++i)
        {
            ScriptValue2 key = members.Keys[i];
            // drvj is read before this member writes anything; if the member is skipped, that
            // value goes to drvk and written stays false, so the next member still starts with '{'
            // when nothing has been written yet.
            int mark = builder.drvj();
            if (written)
                builder.drvu(',');
            else
                builder.drvu('{');
            if (gap.Length > 0)
            {
                builder.drvu('\n');
                builder.drvu(indent);
            }
            WriteQuotedString(key.ToString(), ref builder);
            builder.drvu(':');
            if (gap.Length > 0)
                builder.drvu(' ');

            if (SerializeProperty(key, (ScriptValue2)obj, ref builder) == WriteResult.Skipped)
                builder.drvk(mark);
            else
                written = true;
        }

        // When every member was skipped, the guard is popped, indent restored and the empty-object
        // text written.
        if (!written)
        {
            cycleGuard.Pop();
            indent = previousIndent;
            builder.drvu(StringDecoder2.GetString(1581224346));
            return;
        }

        if (gap.Length > 0)
        {
            builder.drvu('\n');
            builder.drvu(previousIndent);
        }
        builder.drvu('}');

        cycleGuard.Pop();
        indent = previousIndent;
    }

    private struct MemberSet
    {
        /// <summary>
        /// FromList stores the caller's list itself, so Keys is then propertyList, not a copy.
        /// </summary>
        public readonly List<ScriptValue2> Keys;
        public readonly bool IsEmpty;

        private MemberSet(List<ScriptValue2> keys, bool isEmpty)
        {
            this.Keys = keys;
            this.IsEmpty = isEmpty;
        }

        public static MemberSet FromList(List<ScriptValue2> keys) => new MemberSet(keys, keys.Count == 0);

        public static MemberSet FromObject(ArrayObject obj)
        {
            // Own keys are requested by JsValueType.String and then filtered in place.
            var keys = obj.__n48de7ce9d54eebee10586190(JsValueType.String);
            RemoveHidden(obj, keys);
            return new MemberSet(keys, keys.Count == 0);
        }

        private static void RemoveHidden(ArrayObject obj, List<ScriptValue2> keys)
        {
            for (int i = 0; i < keys.Count; ++i)
            {
                ScriptValue2 name = keys[i];
                var descriptor = obj.GetOwnProperty(name);
                // Keys with no own descriptor, or whose descriptor is not IsEnabled, are removed.
                if (descriptor == ValueDescriptor.Default || !descriptor.IsEnabled())
                {
                    keys.RemoveAt(i);
                    // Stepping i back keeps the loop on the key that shifted into the removed
                    // slot: removing b from a, b, c at i = 1 leaves c at 1, which is checked next.
                    --i;
                }
            }
        }
    }
}
