/*
 * Gathers several unrelated internal helpers: a value type that condenses an element's transform
 * origin and transform list into a comparable key, a copyable holder of an owner and two string
 * lists, a node-wrapping sequence, predefined style values, integer fixed-point arithmetic
 * routines that report overflow through flags, a status record whose detail text follows its
 * severity, and a page extractor for image and vector placements. The types do not call one
 * another. ShapeDescriptor's equality and hash depend on both origin values and on the ordered
 * transform list. PageObjectExtractor fills one shared list, with image placements first and SVG
 * placements after them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using DraneZo;
using DraneZo.Vector;

/// <summary>
/// Built once from a style declaration; Equals and GetHashCode both cover all three fields, so two
/// descriptors match only when origins and the ordered transform list match.
/// </summary>
internal struct ShapeDescriptor : IEquatable<ShapeDescriptor>
{
    /// <summary>
    /// Holds the resolved first entry of the transform-origin list (index 0), not a transform
    /// function.
    /// </summary>
    private CssValue firstTransform;

    /// <summary>
    /// Holds the resolved second entry of the transform-origin list (index 1).
    /// </summary>
    private CssValue secondTransform;

    /// <summary>
    /// Ordered list of parsed transform functions; order counts for both equality and hashing.
    /// </summary>
    private TokenList2 elements;

    public ShapeDescriptor(NodeOptions pdfPage, CssStyleDeclaration svgElement)
    {
        List<CompositeKey6> list = new List<CompositeKey6>();
        CssValueList origin = (CssValueList)svgElement.GetValueByKey(ValueKind2.TransformOrigin);
        // Rewrites a resolved value as a rounded percent only when its source entry is a primitive
        // of type 1 and the resolved value is neither a length nor a reference; in every other
        // case the resolved value passes through unchanged.
        Func<CssValue3, CssValue, CssValue> adjust = (CssValue3 element, CssValue resolved) => element is CssPrimitiveValue primitive && primitive.PrimitiveType == 1 && !resolved.IsLength() && !resolved.IsReference() ? CssValue.FromRoundedPercent(resolved.GetFloatValue()) : resolved;
        firstTransform = adjust(origin[0], CssValue.Resolve(origin[0], pdfPage));
        secondTransform = adjust(origin[1], CssValue.Resolve(origin[1], pdfPage));
        CssValueList transforms = (CssValueList)svgElement.GetValueByKey(ValueKind2.Transform);
        // Transform entries are read in declaration order, and that order is kept in the
        // descriptor.
        foreach (CssValue3 item in transforms)
        {
            // Reaching the None palette value ends the loop, so any entries after it are ignored.
            if (item == (CssValue3)ValueCatalog.Palette.None)
            {
                break;
            }
            // Every entry other than None is cast to FunctionValue; an entry of another kind
            // throws InvalidCastException.
            FunctionValue function = (FunctionValue)item;
            // Resolves every argument against the page and never applies the percent adjustment.
            Func<CssValue[]> resolveAll = () => function.GetArguments().Select(argument => CssValue.Resolve(argument, pdfPage)).ToArray();
            // Resolves every argument but applies the adjustment only at the listed positions. For
            // matrix with indices {4, 5}, only the last two arguments, the translation components,
            // can become percents.
            Func<int[], CssValue[]> resolveSelected = (int[] indices) => function.GetArguments().Select((CssValue3 argument, int index) =>
            {
                CssValue resolved = CssValue.Resolve(argument, pdfPage);
                if (indices.Any((int x) => x == index))
                {
                    resolved = adjust(argument, resolved);
                }
                return resolved;
            }).ToArray();
            // The name is lower-cased, so matching ignores case; a name that matches none of the
            // branches adds nothing to the list.
            string name = function.GetFunctionName().ToLower();
            if (name == StringDecoder2.GetString(1580455091))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Scale, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580380615))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.ScaleX, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580380634))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.ScaleY, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580455751))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Rotate, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580455770))
            {
                // Both translate arguments may be adjusted.
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Translate, resolveSelected(new int[2] { 0, 1 })));
            }
            else if (name == StringDecoder2.GetString(1580380554))
            {
                // new int[1] holds a single 0, so only the first argument is eligible for
                // adjustment; the same applies to translateY below.
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.TranslateX, resolveSelected(new int[1])));
            }
            else if (name == StringDecoder2.GetString(1580380565))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.TranslateY, resolveSelected(new int[1])));
            }
            else if (name == StringDecoder2.GetString(1580380649))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Skew, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580380642))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.SkewX, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580380662))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.SkewY, resolveAll()));
            }
            else if (name == StringDecoder2.GetString(1580396395))
            {
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Matrix, resolveSelected(new int[2] { 4, 5 })));
            }
            else if (name == StringDecoder2.GetString(1580288576))
            {
                // All three translate3d arguments may be adjusted.
                list.Add(new CompositeKey6(CompositeKey6.KeyPart.Translate3d, resolveSelected(new int[3] { 0, 1, 2 })));
            }
        }
        elements = new TokenList2(list);
    }

    internal CssValue GetFirstTransform()
    {
        return firstTransform;
    }

    internal void SetFirstTransform(CssValue __value)
    {
        firstTransform = __value;
    }

    internal CssValue GetSecondTransform()
    {
        return secondTransform;
    }

    internal void SetSecondTransform(CssValue __value)
    {
        secondTransform = __value;
    }

    internal TokenList2 GetElements()
    {
        return elements;
    }

    internal void SetElements(TokenList2 __value)
    {
        elements = __value;
    }

    public override int GetHashCode()
    {
        // Starts from 391 and multiplies by 23 before adding each field's hash; the sequence hash
        // means the same transforms in a different order usually give a different hash.
        return ((391 + firstTransform.ComputeHash()) * 23 + secondTransform.ComputeHash()) * 23 + HashCombiner2.GetSequenceHash<CompositeKey6>(elements);
    }

    public override bool Equals(object val)
    {
        if (val == null)
        {
            return false;
        }
        if (!(val is ShapeDescriptor))
        {
            return false;
        }
        return Equals((ShapeDescriptor)val);
    }

    public bool Equals(ShapeDescriptor val)
    {
        if (firstTransform == val.firstTransform && secondTransform == val.secondTransform)
        {
            // Compares the transform lists element by element in order, using each element's own
            // equality.
            return Enumerable.SequenceEqual((IEnumerable<CompositeKey6>)elements, (IEnumerable<CompositeKey6>)val.elements);
        }
        return false;
    }
}

/// <summary>
/// Clone gives a copy that shares none of the mutable state: the owner is cloned through its own
/// Clone, and each list is copied into a new list. Fields that are null stay null in the copy.
/// </summary>
internal class FilterSpec : ICopyable2<FilterSpec>, ICloneable
{
    private ConstraintSet owner;

    private List<string> tags;

    private List<string> aliases;

    internal virtual ConstraintSet GetOwner()
    {
        return owner;
    }

    internal virtual void SetOwner(ConstraintSet __value)
    {
        owner = __value;
    }

    internal List<string> GetTags()
    {
        return tags;
    }

    internal void SetTags(List<string> __value)
    {
        tags = __value;
    }

    internal List<string> GetAliases()
    {
        return aliases;
    }

    internal void SetAliases(List<string> __value)
    {
        aliases = __value;
    }

    public FilterSpec Clone()
    {
        FilterSpec copy = new FilterSpec();
        if (GetOwner() != null)
        {
            // Cloning the owner keeps changes to the copy's owner from reaching the original.
            copy.SetOwner(GetOwner().Clone());
        }
        if (GetAliases() != null)
        {
            // Strings are immutable, so copying the list container is enough to keep the two lists
            // independent.
            copy.SetAliases(new List<string>(GetAliases()));
        }
        if (GetTags() != null)
        {
            copy.SetTags(new List<string>(GetTags()));
        }
        return copy;
    }

    object ICloneable.Clone()
    {
        return Clone();
    }
}

/// <summary>
/// GetBoxedValue returns the next item from the base sequence as an object, and Wrap passes each
/// node through Owner.CreateNode.
/// </summary>
internal sealed class ValueConverter3 : ItemSequence3<INode>
{
    public object GetBoxedValue()
    {
        return NextItem();
    }

    protected override INode Wrap(INode val)
    {
        return Owner.CreateNode(val);
    }
}

internal sealed class StyleCatalog : GroupNode3, IRenderable3, IRenderable, INamed3
{
    /// <summary>
    /// Five predefined instances. Primary, Secondary and Tertiary get one default child group,
    /// while Default and Minimal are built with none.
    /// </summary>
    public sealed class BorderStyle2 : EnumBase
    {
        public static readonly BorderStyle2 Default = new BorderStyle2(StringDecoder2.GetString(1581245879), addDefaultFunction: false);

        public static readonly BorderStyle2 Primary = new BorderStyle2(StringDecoder2.GetString(1581245505), addDefaultFunction: true);

        public static readonly BorderStyle2 Secondary = new BorderStyle2(StringDecoder2.GetString(1581245549), addDefaultFunction: true);

        public static readonly BorderStyle2 Tertiary = new BorderStyle2(StringDecoder2.GetString(1581245561), addDefaultFunction: true);

        public static readonly BorderStyle2 Minimal = new BorderStyle2(StringDecoder2.GetString(1581245444), addDefaultFunction: false);

        private BorderStyle2(string functionName, bool addDefaultFunction = true)
            : base(functionName, Array.Empty<ErrorDetail>())
        {
            // Only when the flag is true is a single NodeGroup3 child added, pairing a name with
            // an XmlWrapper value.
            if (addDefaultFunction)
            {
                AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581245495), new XmlWrapper(StringDecoder2.GetString(1581246867))) });
            }
            // Seal runs last, so any child is in place before the instance is sealed.
            Seal();
        }
    }
}

/// <summary>
///     Represents helper functions for internal library purpose(s).
/// </summary>
internal sealed class FixedPointMath
{
    /// <summary>
    ///     Determines whether the specified integer is odd.
    /// </summary>
    /// <param name="number">The integer.</param>
    /// <returns>
    ///     <c>true</c> if the specified number is odd; otherwise, <c>false</c>.
    /// </returns>
    internal static bool IsOdd(int number)
    {
        // C# remainder keeps the sign of the dividend, so -3 % 2 is -1; it is still non-zero and
        // negative odd numbers are detected.
        return number % 2 != 0;
    }

    /// <summary>
    ///     Divides number by 2 considering parity.
    /// </summary>
    /// <param name="number">The number.</param>
    /// <returns>Calculated half of the specified number.</returns>
    internal static int HalfRoundUp(int number)
    {
        // Odd input rounds up, so 7 gives 4 and 6 gives 3. Division truncates toward zero, so -3
        // gives -1.
        int half = (IsOdd(number) ? ((number + 1) / 2) : (number / 2));
        return half;
    }

    /// <summary>
    ///     Intermediate multiply value for floating-point multiply operations.
    /// </summary>
    /// <param name="values">Float part values.</param>
    /// <param name="floatPartLength">Length of the float part.</param>
    /// <returns>Multiplied value.</returns>
    internal static int WeightedSum(int[] values, byte floatPartLength)
    {
        // Reads digits from last to first, adding digit × 131072 and dividing by 10 each time,
        // then halves with rounding, which yields the fraction scaled by 65536. Example: digits
        // {5} with length 1 gives 5 × 131072 / 10 = 65536, then (65536 + 1) / 2 = 32768, which is
        // 0.5 × 65536.
        int sum = 0;
        while (floatPartLength > 0)
        {
            floatPartLength--;
            sum = ((sum + values[floatPartLength] * 131072) / 10);
        }
        return (sum + 1) / 2;
    }

    /// <summary>
    ///     Multiplies two values and adds the third one with overflow check.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <param name="c">The third value.</param>
    /// <param name="overflow">if set to <c>true</c> Overflow occurs.</param>
    /// <returns>Desired value.</returns>
    internal static int MultiplyAddChecked(int a, int b, int c, ref bool overflow)
    {
        // Uses 1073741823 (2^30 − 1) as the bound on the magnitude of the result.
        return MultiplyAddLimited(a, b, c, 1073741823, ref overflow);
    }

    internal static int MultiplyChecked(int a, int b, ref bool overflow)
    {
        // Same check with c = 0 and the full int range as the bound.
        return MultiplyAddLimited(a, b, 0, int.MaxValue, ref overflow);
    }

    private static int MultiplyAddLimited(int a, int b, int c, int limit, ref bool overflow)
    {
        // A zero multiplier returns c directly, with no bound check.
        if (a == 0)
        {
            return c;
        }
        // Moves the sign onto b so that a is positive for the divisions below; the sign of the
        // product is unchanged.
        if (a < 0)
        {
            b = -b;
            a = -a;
        }
        // Checks a·b + c ≤ limit and a·b + c ≥ −limit by dividing the limits by a, so an
        // overflowing product is never computed. Example: a=2, b=3, c=1, limit=10 gives (10−1)/2 =
        // 4 ≥ 3 and −3 ≤ 11/2 = 5, so the result is 7. On failure the flag is only set to true,
        // never cleared.
        if (b <= (limit - c) / a && -b <= (limit + c) / a)
        {
            return a * b + c;
        }
        overflow = true;
        return 0;
    }

    /// <summary>
    /// Adds b, or subtracts it when negative is set, to a while keeping the sum inside [−c, c]. For
    /// a ≥ 0 only the upper bound is tested, and for a &lt; 0 only the lower bound.
    /// </summary>
    internal static int AddWithOverflowFlag(int a, int b, int c, bool negative, ref bool overflow)
    {
        if (negative)
        {
            b = -b;
        }
        if (a >= 0)
        {
            if (b <= c - a)
            {
                return a + b;
            }
            overflow = true;
            return 0;
        }
        if (b >= -c - a)
        {
            return a + b;
        }
        overflow = true;
        return 0;
    }

    /// <summary>
    ///     Divides value with remainder.
    /// </summary>
    /// <param name="a">The first value.</param>
    /// <param name="b">The second value.</param>
    /// <param name="divideByZero">Set to <c>true</c> when the divisor is zero.</param>
    /// <param name="rest">The division remainder.</param>
    /// <returns>Result of division.</returns>
    internal static int DivRemChecked(int a, int b, ref bool divideByZero, ref int rest)
    {
        // A zero divisor sets the flag, puts all of a into rest and returns 0.
        if (b == 0)
        {
            divideByZero = true;
            rest = a;
            return 0;
        }
        // Moves the divisor's sign onto a, so b is positive below.
        bool negativeDivisor = b < 0;
        if (negativeDivisor)
        {
            a = -a;
            b = -b;
        }
        // Gives truncating division, as C# does. Example: 7 / −2 becomes a=−7, b=2, so rest = 7 %
        // 2 = 1 and the quotient is −(7/2) = −3; check: −3 × −2 + 1 = 7.
        rest = ((a >= 0) ? (negativeDivisor ? (-a % b) : (a % b)) : (negativeDivisor ? (-a % b) : (-(-a % b))));
        return (a >= 0) ? (a / b) : (-(-a / b));
    }

    /// <summary>
    ///     Multiplies a value with 16-bit floating-point value and returns result with specified length (with overflow
    ///     check).
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="float16ptValue">The float16pt value.</param>
    /// <param name="multipliedFloatPartLength">Length of the result float-point part.</param>
    /// <param name="overflow">if set to <c>true</c> Overflow occurs.</param>
    /// <param name="rest">The rest.</param>
    /// <returns>
    ///     Desired value.
    /// </returns>
    internal static int ScaleAndDivide(int value, int float16ptValue, int multipliedFloatPartLength, ref bool overflow, ref int rest)
    {
        // Computes value × float16ptValue / multipliedFloatPartLength without a 32-bit overflow by
        // splitting value into 15-bit halves (base 32768). Example: 65536 × 3 / 2 gives low 0,
        // high 6, remainder 0, then 32768 × 3 = 98304.
        bool valueIsPositive = value >= 0;
        if (!valueIsPositive)
        {
            value = -value;
        }
        int low = value % 32768 * float16ptValue;
        int high = value / 32768 * float16ptValue + low / 32768;
        int remainder = high % multipliedFloatPartLength * 32768 + low % 32768;
        // If the high quotient needs more than 15 bits, the result cannot fit and the flag is set.
        if (high / multipliedFloatPartLength >= 32768)
        {
            overflow = true;
        }
        else
        {
            high = 32768 * (high / multipliedFloatPartLength) + remainder / multipliedFloatPartLength;
        }
        // The remainder takes the sign of the original value.
        rest = valueIsPositive ? (remainder % multipliedFloatPartLength) : (-(remainder % multipliedFloatPartLength));
        return valueIsPositive ? high : (-high);
    }

    /// <summary>
    ///     Gets the opacity from value with 3 digits.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="denominator">The denominator.</param>
    /// <returns>Double-rounded value after being over a specific value.</returns>
    internal static int ComputeScale(int value, int denominator)
    {
        // Zero input gives 0, and a non-positive denominator gives the cap of 10000.
        if (value == 0)
        {
            return 0;
        }
        if (denominator <= 0)
        {
            return 10000;
        }
        // 7230584 is the largest value whose product with 297 still fits in an int. Above it, the
        // denominator is divided by 297 first when it is at least 1663497; otherwise value is used
        // as it is.
        int resultValue = ((value <= 7230584) ? (value * 297 / denominator) : ((denominator >= 1663497) ? (value / (denominator / 297)) : value));
        // 1290 is the largest input whose cube fits in an int (1290³ ≈ 2.1467e9), so larger inputs
        // return the cap.
        if (resultValue > 1290)
        {
            return 10000;
        }
        // Cube divided by 262144 with rounding. Example: value 100 with denominator 297 gives 100,
        // and (1000000 + 131072) / 262144 = 4.
        return (resultValue * resultValue * resultValue + 131072) / 262144;
    }

    /// <summary>
    ///     Gets the hashed part of the stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns>Hash value.</returns>
    internal static string ComputeStreamFingerprint(Stream stream)
    {
        // Samples ten evenly spaced chunks that together make up 10% of a stream longer than 50000
        // bytes, or 50% otherwise, and hashes them with MD5. Example: a length of 100000 gives a
        // 10000-byte buffer read as 1000 bytes from offsets 0, 10000, … 90000. The stream must be
        // seekable, and its Position is left wherever the last read stopped.
        long length = stream.Length;
        float ratio = ((length > 50000) ? 0.1f : 0.5f);
        int partCount = 10;
        int sampleSize = (int)(length * ratio);
        int partSize = sampleSize / partCount;
        byte[] buffer = new byte[sampleSize];
        for (int i = 0; i < partCount; i++)
        {
            stream.Position = i * (length / partCount);
            stream.Read(buffer, i * partSize, partSize);
        }
        using MD5 md5 = MD5.Create();
        // The hex text from BitConverter has the decoded string removed and is then lower-cased.
        return BitConverter.ToString(md5.ComputeHash(buffer)).Replace(StringDecoder2.GetString(1580698598), string.Empty).ToLowerInvariant();
    }

    /// <summary>
    /// Rounds half away from zero. A zero divisor sets overflow and returns 0; otherwise overflow
    /// is set to false.
    /// </summary>
    internal static int DivideRounded(int a, int b, out bool overflow)
    {
        bool negative;
        if (b == 0)
        {
            overflow = true;
            return 0;
        }
        overflow = false;
        negative = b < 0;
        if (negative)
        {
            b = -b;
        }
        // The sign of a is folded into negative, so the division below works on magnitudes.
        if (a < 0)
        {
            a = -a;
            negative = !negative;
        }
        int quotient = a / b;
        a -= quotient * b;
        // b becomes remainder − divisor, so the test b + a ≥ 0 means 2·remainder ≥ divisor.
        // Example: 7/2 gives quotient 3 and remainder 1; 1 + (1−2) = 0 ≥ 0, so the result is 4.
        // With 4/3, 1 + (1−3) < 0, so the result stays 1.
        b = a - b;
        if (b + a >= 0)
        {
            quotient++;
        }
        if (negative)
        {
            quotient = -quotient;
        }
        return quotient;
    }

    /// <summary>
    /// Computes a × b / c, rounded, on magnitudes and then applies the combined sign. Overflow is
    /// flagged when the result would exceed d, and a zero c also sets the flag.
    /// </summary>
    internal static int ModularMultiply(int a, int b, int c, int d, ref bool overflow)
    {
        if (c == 0)
        {
            overflow = true;
            return 0;
        }
        bool negative = c < 0;
        if (negative)
        {
            c = -c;
        }
        if (a == 0)
        {
            return 0;
        }
        if (a < 0)
        {
            a = -a;
            negative = !negative;
        }
        if (b < 0)
        {
            b = -b;
            negative = !negative;
        }
        // First adds (b / c) × a, guarding that this part alone stays within d.
        int temp = b / c;
        if (temp > d / a)
        {
            overflow = true;
            return 0;
        }
        int result = temp * a;
        b -= temp * c;
        if (b != 0)
        {
            // Then adds (a / c) × (b mod c), again with a guard; after this step both a and b are
            // smaller than c.
            temp = a / c;
            if (temp > (d - 1) / b)
            {
                overflow = true;
                return 0;
            }
            result += temp * b;
            a -= temp * c;
            if (a != 0)
            {
                if (a < b)
                {
                    temp = a;
                    a = b;
                    b = temp;
                }
                // Multiplies the remaining a·b bit by bit modulo c and counts whole multiples of c
                // in extra. The accumulator starts half a divisor below zero, so the count comes
                // out rounded. Example: a=1, b=1, c=2 starts at −1, reaches 0 and counts 1 (0.5 →
                // 1); a=2, b=2, c=3 gives 1 (1.33 → 1).
                int extra = 0;
                int accumulator = c / 2 - c;
                int threshold = -accumulator;
                while (true)
                {
                    if (IsOdd(b))
                    {
                        accumulator += a;
                        if (accumulator >= 0)
                        {
                            accumulator -= c;
                            extra++;
                        }
                    }
                    b /= 2;
                    if (b == 0)
                    {
                        break;
                    }
                    // Doubling a is only done directly while it stays under the threshold;
                    // otherwise a − c is folded back in, which keeps a within range.
                    if (a < threshold)
                    {
                        a += a;
                        continue;
                    }
                    temp = a - c;
                    a = temp + a;
                    extra += b;
                    if (a >= b)
                    {
                        continue;
                    }
                    if (a == 0)
                    {
                        break;
                    }
                    temp = a;
                    a = b;
                    b = temp;
                }
                // The final sum must stay within d.
                if (extra > d - result)
                {
                    overflow = true;
                    return 0;
                }
                result += extra;
            }
        }
        if (negative)
        {
            result = -result;
        }
        return result;
    }

    internal static int Clamp(int value, int min, int max)
    {
        // A value below min returns min before max is checked.
        int clamped = (int)((value < min) ? min : ((value > max) ? max : value));
        return clamped;
    }

    /// <summary>
    ///     Multiplies value with rational value, returning the integer part value and remainder check option, with overflow
    ///     check.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="rationalValue">The rational value.</param>
    /// <param name="denominator">The denominator.</param>
    /// <param name="overflow">if set to <c>true</c> Overflow occurs.</param>
    /// <returns>
    ///     Multiplied value.
    /// </returns>
    internal static int MultiplyDivideRounded(int value, int rationalValue, int denominator, ref bool overflow)
    {
        // Same 15-bit split as ScaleAndDivide, but instead of returning the remainder it rounds
        // half up on the magnitude. Example: value 3, rationalValue 1, denominator 2 gives 1 with
        // remainder 1; since 2 ≥ 2 the result is 2, and −3 gives −2.
        bool isPositive = value >= 0;
        if (!isPositive)
        {
            value = -value;
        }
        int low = value % 32768 * rationalValue;
        int high = value / 32768 * rationalValue + low / 32768;
        int remainder = high % denominator * 32768 + low % 32768;
        if (high / denominator >= 32768)
        {
            overflow = true;
        }
        else
        {
            high = 32768 * (high / denominator) + remainder / denominator;
        }
        remainder %= denominator;
        if (2 * remainder >= denominator)
        {
            high++;
        }
        return isPositive ? high : (-high);
    }

    /// <summary>
    ///     Divides two values into a fixed-point result (with overflow check).
    /// </summary>
    /// <param name="val1">The value 1.</param>
    /// <param name="val2">The value 2.</param>
    /// <param name="overflow">if set to <c>true</c> Overflow occurs.</param>
    /// <returns>The quotient.</returns>
    internal static int ReciprocalDivide(int val1, int val2, ref bool overflow)
    {
        // Returns val1 / val2 scaled by 2^28 (268435456).
        bool negative = val1 < 0;
        if (negative)
        {
            val1 = -val1;
        }
        if (val2 <= 0)
        {
            val2 = -val2;
            negative = !negative;
        }
        int integerPart = val1 / val2;
        val1 %= val2;
        // An integer part of 8 or more cannot be represented, since 8 × 2^28 = 2^31, so the result
        // saturates and the flag is set.
        if (integerPart >= 8)
        {
            overflow = true;
            return negative ? (-2147483647) : int.MaxValue;
        }
        // The extra −1 cancels the guard bit: fraction starts at 1, and after 28 shift steps that
        // bit is worth exactly 2^28.
        integerPart = (integerPart - 1) * 268435456;
        int fraction = 1;
        int difference;
        do
        {
            // Restoring binary long division: val1 is doubled minus val2, and each step shifts one
            // quotient bit into fraction.
            difference = val1 - val2;
            val1 += difference;
            if (val1 >= 0)
            {
                fraction = fraction + fraction + 1;
                continue;
            }
            fraction += fraction;
            val1 += val2;
        }
        while (fraction < 268435456);
        // Rounds on the leftover remainder. Example: 1 / 2 gives 134217728, which is 0.5 × 2^28.
        difference = val1 - val2;
        if (difference + val1 >= 0)
        {
            fraction++;
        }
        return negative ? (-(fraction + integerPart)) : (fraction + integerPart);
    }

    /// <summary>
    /// Multiplies val1 by val2 read as a 2^28-scaled fixed-point number. The integer part of val2
    /// is multiplied directly, and the fractional bits are added one at a time. Example: val1=10
    /// with val2=2^27 (0.5) gives 5.
    /// </summary>
    internal static int FixedPointDivide(int val1, int val2, ref bool overflow)
    {
        int integerPart;
        bool negative = val2 < 0;
        if (negative)
        {
            val2 = -val2;
        }
        if (val1 < 0)
        {
            val1 = -val1;
            negative = !negative;
        }
        if (val2 < 268435456)
        {
            integerPart = 0;
        }
        else
        {
            integerPart = val2 / 268435456;
            val2 %= 268435456;
            // Dividing int.MaxValue by the integer part tests whether the product fits before it
            // is computed; if it does not, the product saturates.
            if (val1 <= int.MaxValue / integerPart)
            {
                integerPart *= val1;
            }
            else
            {
                overflow = true;
                integerPart = int.MaxValue;
            }
        }
        // Adds a guard bit so that the loops below stop after exactly 28 halvings, when val2
        // reaches 1.
        val2 += 268435456;
        // Starting at 2^27, which becomes 0.5 after 28 halvings, makes the result round to
        // nearest.
        int fraction = 134217728;
        if (val1 < 1073741824)
        {
            do
            {
                fraction = (IsOdd(val2) ? ((fraction + val1) / 2) : (fraction / 2));
                val2 /= 2;
            }
            while (val2 != 1);
        }
        else
        {
            do
            {
                // For val1 of 2^30 or more, the form fraction + (val1 − fraction) / 2 avoids
                // overflowing fraction + val1.
                fraction = (IsOdd(val2) ? (fraction + (val1 - fraction) / 2) : (fraction / 2));
                val2 /= 2;
            }
            while (val2 != 1);
        }
        // integerPart + fraction exceeds int.MaxValue exactly when headroom + fraction > 0; in
        // that case the sum is capped at int.MaxValue.
        int headroom = integerPart - int.MaxValue;
        if (headroom + fraction > 0)
        {
            overflow = true;
            integerPart = int.MaxValue - fraction;
        }
        return negative ? (-(integerPart + fraction)) : (integerPart + fraction);
    }
}

/// <summary>
/// Setters are private, so message, severity and detail are fixed at construction. Detail is one of
/// two decoded strings for Warning and Error, and empty for any other severity.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class StatusReport
{
    private string message;

    private ReportSeverity severity;

    private string detail;

    public StatusReport(string message, ReportSeverity severity)
    {
        SetMessage(message);
        SetSeverity(severity);
        if (severity == ReportSeverity.Warning)
        {
            SetDetail(StringDecoder2.GetString(1580712225));
        }
        else if (severity == ReportSeverity.Error)
        {
            SetDetail(StringDecoder2.GetString(1580464673));
        }
        else
        {
            SetDetail(string.Empty);
        }
    }

    public string GetMessage()
    {
        return message;
    }

    private void SetMessage(string value)
    {
        message = value;
    }

    public ReportSeverity GetSeverity()
    {
        return severity;
    }

    private void SetSeverity(ReportSeverity value)
    {
        severity = value;
    }

    public string GetDetail()
    {
        return detail;
    }

    private void SetDetail(string value)
    {
        detail = value;
    }
}

/// <summary>
/// Collects image placements and, when SVG options are given, SVG placements from a page, limited
/// to an optional area.
/// </summary>
internal sealed class PageObjectExtractor
{
    private readonly DraneZo.Rectangle extractionArea;

    /// <summary>
    ///     Options of svg extraction.
    /// </summary>
    private readonly DraneZo.Vector.SvgExtractionOptions extractionOptions;

    private readonly ImageCache2 imageCache;

    internal PageObjectExtractor(ImageCache2 converter, DraneZo.Rectangle area)
    {
        imageCache = converter;
        extractionArea = area;
        // Null options turn SVG extraction off in Extract.
        extractionOptions = null;
    }

    internal PageObjectExtractor(ImageCache2 converter, DraneZo.Rectangle area, DraneZo.Vector.SvgExtractionOptions svgOptions)
    {
        imageCache = converter;
        extractionArea = area;
        extractionOptions = svgOptions;
    }

    /// <summary>
    ///     Extracts all picture placements (and SVGs) from the bound area of the specified page.
    /// </summary>
    /// <param name="page">The page from which iterate placements.</param>
    /// <returns>List of image placements.</returns>
    internal List<TextFragmentBase> Extract(DraneZo.Page page)
    {
        List<TextFragmentBase> placements = new List<TextFragmentBase>();
        // Images are added first, so SVG entries always follow them in the returned list.
        ExtractImagePlacements(page, extractionArea, placements);
        if (extractionOptions != null)
        {
            ExtractSvgPlacements(page, extractionArea, placements);
        }
        return placements;
    }

    /// <summary>
    ///     Extracts svg placements from the bound area of the specified page.
    /// </summary>
    /// <param name="page">The page from which iterate placements.</param>
    private void ExtractSvgPlacements(DraneZo.Page page, DraneZo.Rectangle area, List<TextFragmentBase> placements)
    {
        // Writes the area into the options object passed in, so the caller's instance is changed
        // too.
        extractionOptions.ExtractionAreaBound = area;
        SvgExtractor extractor = new SvgExtractor(extractionOptions);
        List<SubPathGroup> svgElements;
        // Returns hashes that line up index by index with svgElements.
        List<string> list = extractor.ExtractWithGroups(page, out svgElements);
        for (int i = 0; i < list.Count; i++)
        {
            string hash = list[i];
            // A size found in the cache is used as it is; otherwise the group's bounds are
            // truncated to ints.
            bool existed = imageCache.TryReadSvgSize(hash, out var width, out var height);
            SubPathGroup subPathGroup = svgElements[i];
            if (!existed)
            {
                width = (int)subPathGroup.GetBounds().Width;
                height = (int)subPathGroup.GetBounds().Height;
            }
            placements.Add((TextFragmentBase)new SubPathItem(hash, existed, subPathGroup, width, height));
        }
    }

    /// <summary>
    ///     Extracts image placements from the bound area of the specified page.
    /// </summary>
    /// <param name="page">The page from which iterate placements.</param>
    private void ExtractImagePlacements(DraneZo.Page page, DraneZo.Rectangle area, List<TextFragmentBase> placements)
    {
        ImagePlacementAbsorber absorber = new ImagePlacementAbsorber();
        page.Accept(absorber);
        foreach (DraneZo.ImagePlacement item in absorber.ImagePlacements)
        {
            DraneZo.ImagePlacement placement = item;
            // A null area accepts every placement; otherwise a placement is kept only if it
            // intersects the area, with zero tolerance.
            if (area == null || area.Intersects(placement.Rectangle, 0d))
            {
                int width = ToPixels(placement.Rectangle.Width);
                int height = ToPixels(placement.Rectangle.Height);
                ImageDrawing2 drawing = new ImageDrawing2(placement.Image, placement.Operator, placement.Rectangle, width, height);
                placements.Add((TextFragmentBase)drawing);
            }
        }
    }

    private int ToPixels(double value)
    {
        // Converts points to pixels at 96 per inch, truncating; 72 gives 96 and 10.5 gives 14.
        return (int)(value * (96.0 / 72.0));
    }
}
