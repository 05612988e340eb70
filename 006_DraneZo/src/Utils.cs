/*
 * Holds small value and helper types. IntVector3 is an integer triple whose factory requires X <=
 * Y <= Z; its arithmetic and raise operations keep that order when their inputs are ordered. Only
 * Create and the single-end edits check the order; the private constructor used by CreateUniform,
 * Add and Subtract does not. ImageCodecLookup caches the installed GDI+ image encoders by format
 * GUID. Two ModelBase nodes hold a string value for a ReportElement, and CommandLineQuoter
 * double-quotes an argument, handles backslash runs around quotes, then can put a caret before
 * listed special characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;

/// <summary>
/// The fields are internal and writable, so the X &lt;= Y &lt;= Z order holds only for vectors
/// built through Create and not changed afterwards.
/// </summary>
internal sealed class IntVector3
{
    private IntVector3(int x, int y, int z)
    {
        this.X = x;
        this.Y = y;
        this.Z = z;
    }

    /// <summary>
    /// A single shared (0,0,0) instance; uniform values always satisfy the order, so skipping the
    /// check is harmless here.
    /// </summary>
    public static IntVector3 Zero = IntVector3.CreateUniform(0);

    internal int X;

    internal int Y;

    internal int Z;

    /// <summary>
    /// Shallow copy; all three fields are ints, so the copy shares no state with the original. It
    /// is returned as object, so callers must cast.
    /// </summary>
    internal object Clone()
    {
        return base.MemberwiseClone();
    }

    /// <summary>
    /// Accepts only x &lt;= y &lt;= z, with equality allowed: Create(1, 3, 2) throws because 2
    /// precedes 3, while Create(2, 2, 2) succeeds.
    /// </summary>
    public static IntVector3 Create(int x, int y, int z)
    {
        int a = x;
        if (a > y)
        {
            throw new ArgumentException("Argument a (" + x.ToString() + ") can not exceed b (" + y.ToString() + ").");
        }
        int num = z;
        if (num >= y)
        {
            return new IntVector3(x, y, z);
        }
        throw new ArgumentException("Argument c (" + z.ToString() + ") can not preceed b (" + y.ToString() + ").");
    }

    public static IntVector3 CreateUniform(int value)
    {
        return new IntVector3(value, value, value);
    }

    public int GetX()
    {
        return this.X;
    }

    public int GetY()
    {
        return this.Y;
    }

    public int GetZ()
    {
        return this.Z;
    }

    /// <summary>
    /// Subtract calls the gaps Y - X and Z - Y width and height; both are non-negative for ordered
    /// vectors.
    /// </summary>
    public int YMinusX()
    {
        return this.Y - this.X;
    }

    public int ZMinusY()
    {
        return this.Z - this.Y;
    }

    /// <summary>
    /// The sum of two ordered vectors is ordered, e.g. (1,2,3) + (0,4,4) = (1,6,7), so the
    /// unchecked constructor is used.
    /// </summary>
    public IntVector3 Add(IntVector3 other)
    {
        return new IntVector3(this.X + other.X, this.Y + other.Y, this.Z + other.Z);
    }

    /// <summary>
    /// Shifting every component by the same amount leaves both gaps unchanged, so this and
    /// Subtract(int) need no check.
    /// </summary>
    public IntVector3 Add(int value)
    {
        return new IntVector3(this.X + value, this.Y + value, this.Z + value);
    }

    /// <summary>
    /// The result stays ordered only if each gap of this is at least the matching gap of other,
    /// since (Y - oY) - (X - oX) equals the width difference. For example, (0,5,9) - (1,3,4)
    /// compares widths 5 and 2 and heights 4 and 1, giving (-1,2,5).
    /// </summary>
    public IntVector3 Subtract(IntVector3 other)
    {
        this.CheckNotLess(this.YMinusX(), other.YMinusX(), "width");
        this.CheckNotLess(this.ZMinusY(), other.ZMinusY(), "height");
        return new IntVector3(this.X - other.X, this.Y - other.Y, this.Z - other.Z);
    }

    /// <summary>
    /// Throws ArithmeticException only when first &lt; second; equal gaps pass and leave a zero gap
    /// in the result.
    /// </summary>
    private void CheckNotLess(int first, int second, string what)
    {
        int num = first;
        int num2 = second;
        if (num < num2)
        {
            throw new ArithmeticException("Operation is not available on " + what + " where first value (" + first.ToString() + ") is less than second value (" + second.ToString() + ").");
        }
    }

    public IntVector3 Subtract(int value)
    {
        return new IntVector3(this.X - value, this.Y - value, this.Z - value);
    }

    /// <summary>
    /// These edits move one end and revalidate through Create, so they can throw. For example,
    /// (1,3,5).AddX(3) asks for X = 4, which exceeds Y = 3.
    /// </summary>
    public IntVector3 AddX(int value)
    {
        return IntVector3.Create(this.X + value, this.Y, this.Z);
    }

    public IntVector3 SubtractX(int value)
    {
        return IntVector3.Create(this.X - value, this.Y, this.Z);
    }

    public IntVector3 AddZ(int value)
    {
        return IntVector3.Create(this.X, this.Y, this.Z + value);
    }

    public IntVector3 SubtractZ(int value)
    {
        return IntVector3.Create(this.X, this.Y, this.Z - value);
    }

    /// <summary>
    /// A negative factor would reverse the order, so it is rejected. Factor 1 returns this same
    /// instance, 0 yields a new (0,0,0), and any other factor scales every gap.
    /// </summary>
    public IntVector3 Scale(int factor)
    {
        int num = factor;
        if (num < 0)
        {
            throw new ArgumentException("Constant value is required to be non-negative, value: " + factor.ToString());
        }
        int num2 = factor;
        if (num2 != 1)
        {
            return IntVector3.Create(this.X * factor, this.Y * factor, this.Z * factor);
        }
        return this;
    }

    /// <summary>
    /// Y is not read: for an ordered vector, X = Z = 0 forces Y = 0, so this is false only for the
    /// all-zero vector.
    /// </summary>
    public bool IsNonZero()
    {
        return this.X != 0 || this.Z != 0;
    }

    /// <summary>
    /// Under the order, X == Z means all three components are equal.
    /// </summary>
    public bool XEqualsZ()
    {
        return this.X == this.Z;
    }

    public bool IsNotUniform()
    {
        return this.X != this.Y || this.Y != this.Z;
    }

    /// <summary>
    /// Componentwise maximum. It returns this when this already dominates other in every component,
    /// otherwise a new vector, e.g. (1,4,6) with (2,3,7) gives (2,4,7). Maxima of two ordered
    /// vectors are ordered, so Create accepts them.
    /// </summary>
    public IntVector3 Max(IntVector3 other)
    {
        int num = other.GetX();
        int num2 = other.GetY();
        int num3 = other.GetZ();
        if (this.X >= num && this.Y >= num2 && this.Z >= num3)
        {
            return this;
        }
        num = Math.Max(num, this.X);
        num2 = Math.Max(num2, this.Y);
        num3 = Math.Max(num3, this.Z);
        return IntVector3.Create(num, num2, num3);
    }

    /// <summary>
    /// Lifts X to value and pushes Y and Z up just enough to stay ordered: (1,2,5).RaiseX(3) gives
    /// (3,3,5).
    /// </summary>
    public IntVector3 RaiseX(int value)
    {
        if (this.X >= value)
        {
            return this;
        }
        int num = Math.Max(value, this.Y);
        int num2 = Math.Max(num, this.Z);
        return IntVector3.Create(value, num, num2);
    }

    /// <summary>
    /// Moves only Z, unless Z equals Y, in which case Y rises with it so the two stay tied.
    /// (1,3,4).RaiseZ(6) gives (1,3,6), and (1,4,4).RaiseZ(6) gives (1,6,6).
    /// </summary>
    public IntVector3 RaiseZ(int value)
    {
        if (this.Z >= value)
        {
            return this;
        }
        int current = this.Z;
        int num;
        if (current != this.Y)
        {
            num = this.Y;
        }
        else
        {
            num = value;
        }
        return IntVector3.Create(this.X, num, value);
    }

    /// <summary>
    /// Sets Y to value and Z to the larger of Z and value: (1,2,3).RaiseY(5) gives (1,5,5), while
    /// (1,2,9).RaiseY(5) gives (1,5,9). X is at most the old Y, so the order holds.
    /// </summary>
    public IntVector3 RaiseY(int value)
    {
        if (this.Y >= value)
        {
            return this;
        }
        int current = this.Z;
        int a;
        if (current > value)
        {
            a = this.Z;
        }
        else
        {
            a = value;
        }
        return IntVector3.Create(this.X, value, a);
    }

    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        if (obj == null || base.GetType() != obj.GetType())
        {
            return false;
        }
        IntVector3 other = (IntVector3)obj;
        return this.Y == other.Y && this.Z == other.Z && this.X == other.X;
    }

    /// <summary>
    /// Polynomial hash with multiplier 31, consistent with Equals: (1,2,3) gives (1*31+2)*31+3 =
    /// 1026.
    /// </summary>
    public override int GetHashCode()
    {
        int num = this.X;
        num = 31 * num + this.Y;
        return 31 * num + this.Z;
    }

    public override string ToString()
    {
        return string.Concat(new string[]
        {
            "(",
            this.X.ToString(),
            ",",
            this.Y.ToString(),
            ",",
            this.Z.ToString(),
            ")"
        });
    }
}

internal static class ImageCodecLookup
{
    /// <summary>
    /// Runs once before first use. An encoder whose FormatID repeats an earlier one replaces it in
    /// the map.
    /// </summary>
    static ImageCodecLookup()
    {
        ImageCodecLookup.encoders = new Dictionary<Guid, ImageCodecInfo>();
        foreach (ImageCodecInfo imageCodecInfo in ImageCodecInfo.GetImageEncoders())
        {
            ImageCodecLookup.encoders[imageCodecInfo.FormatID] = imageCodecInfo;
        }
    }

    /// <summary>
    /// Indexes the map directly, so a format with no installed encoder throws KeyNotFoundException
    /// rather than returning null.
    /// </summary>
    public static ImageCodecInfo FindEncoder(ImageFormat format)
    {
        return ImageCodecLookup.encoders[format.Guid];
    }

    private static readonly Dictionary<Guid, ImageCodecInfo> encoders;
}

internal sealed class EnvironmentVariableNode : ModelBase
{
    /// <summary>
    /// Starts active and not enabled, with "//" as the key that Evaluate falls back to.
    /// </summary>
    public EnvironmentVariableNode(string value, ReportElement element)
    {
        this.value = value;
        this.target = element;
        this.isActive = true;
        this.key = "//";
        this.isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// The result starts as the key, and the Contains check can replace it with the value. A value
    /// of "/" then overrides both with the property text looked up on the target's context, so that
    /// case takes precedence.
    /// </summary>
    public override void Evaluate()
    {
        this.result = this.key;
        if (UtilityHelpers.Contains(this.prefix, "://" + this.value + "://", true))
        {
            this.result = this.value;
        }
        if (this.value.Equals("/"))
        {
            this.result = MarkupLoader.GetPropertyText(this.target.context, "/");
        }
    }

    /// <summary>
    /// The text searched by Evaluate's Contains check for the value framed by "://" on both sides.
    /// </summary>
    private string prefix = "//";
}

internal sealed class LiteralNode : ModelBase
{
    public LiteralNode(string value, ReportElement element)
    {
        this.value = value;
        this.target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Empty, so a literal node only keeps the value and target set by its constructor.
    /// </summary>
    public override void Evaluate()
    {
    }
}

internal sealed class CommandLineQuoter : DynamicMemberBase
{
    /// <summary>
    /// Character codes that QuoteArgument prefixes with a caret when escapeForShell is set.
    /// </summary>
    public static DynamicArray<int> SpecialCharacters;

    public CommandLineQuoter()
    {
        CommandLineQuoter.RegisterInstance(this);
    }

    protected static void RegisterInstance(CommandLineQuoter instance)
    {
    }

    public static string QuoteArgument(string argument, bool escapeForShell)
    {
        // Arguments matching this pattern skip the quoting stage entirely, but the shell escaping
        // below still applies to them.
        if (!new PatternMatcher2("^[A-Z0-9_\\.-]+@[A-Z0-9\\.-]+\\.[A-Z]{2,10}$", string.Empty).IsMatch(argument))
        {
            TextAccumulator builder = new TextAccumulator();
            bool flag2;
            // Quotes are added when the argument contains a quote or backslash, or is empty;
            // otherwise the result of the empty-string search decides.
            if (StringFunctions.IndexOfTextFrom(argument, "\"", default(OptionalValue<int>)) == -1 && StringFunctions.IndexOfTextFrom(argument, "\\", default(OptionalValue<int>)) == -1 && argument != string.Empty)
            {
                flag2 = StringFunctions.IndexOfTextFrom(argument, string.Empty, default(OptionalValue<int>)) > 0;
            }
            else
            {
                flag2 = true;
            }
            bool flag = flag2;
            if (flag)
            {
                builder.Builder.Append('"');
            }
            // Backslashes are buffered instead of written at once, because how many copies are
            // emitted depends on the character that follows the run.
            TextAccumulator backslashes = new TextAccumulator();
            int num = 0;
            int num2 = argument.Length - 1;
            for (int i = num; i <= num2; i = checked(i + 1))
            {
                OptionalValue<int> current = StringFunctions.CharAtOptional(argument, i);
                if (!current.HasValue)
                {
                    if (backslashes.Builder.Length > 0)
                    {
                        string str = backslashes.Builder.ToString();
                        builder.Builder.Append(TextEscaper.DescribeValue(str));
                        backslashes = new TextAccumulator();
                    }
                    builder.AppendChar(current.Value);
                }
                else
                {
                    int code = current.Value;
                    switch (code)
                    {
                        // A run before a quote is appended twice, then the quote is written as
                        // backslash-quote; the buffer is then reset.
                        case '"':
                            {
                                string str2 = backslashes.Builder.ToString();
                                builder.Builder.Append(TextEscaper.DescribeValue(str2));
                                builder.Builder.Append(TextEscaper.DescribeValue(str2));
                                backslashes = new TextAccumulator();
                                builder.Builder.Append("\\\"");
                                break;
                            }
                        case '\\':
                            backslashes.Builder.Append('\\');
                            break;
                        // Any other character flushes the pending run once, then is copied.
                        default:
                            if (backslashes.Builder.Length > 0)
                            {
                                string str3 = backslashes.Builder.ToString();
                                builder.Builder.Append(TextEscaper.DescribeValue(str3));
                                backslashes = new TextAccumulator();
                            }
                            builder.AppendChar(current.Value);
                            break;
                    }
                }
            }
            // A trailing run is flushed once. When the argument is quoted, it is appended again
            // before the closing quote, so it is doubled just as a run before an inner quote is.
            string str4 = backslashes.Builder.ToString();
            builder.Builder.Append(TextEscaper.DescribeValue(str4));
            if (flag)
            {
                string str5 = backslashes.Builder.ToString();
                builder.Builder.Append(TextEscaper.DescribeValue(str5));
                builder.Builder.Append('"');
            }
            argument = builder.Builder.ToString();
        }
        // Runs after quoting, so carets also land inside quoted text and in arguments the pattern
        // let through unquoted.
        if (escapeForShell)
        {
            TextAccumulator escaped = new TextAccumulator();
            int num3 = 0;
            int num4 = argument.Length - 1;
            for (int i = num3; i <= num4; i = checked(i + 1))
            {
                OptionalValue<int> current2 = StringFunctions.CharAtOptional(argument, i);
                // Each character found in SpecialCharacters gets a '^' in front; other characters
                // are copied unchanged.
                if (CommandLineQuoter.SpecialCharacters.IndexOf(current2.Value, default(OptionalValue<int>)) >= 0)
                {
                    escaped.AppendChar('^');
                }
                escaped.AppendChar(current2.Value);
            }
            return escaped.Builder.ToString();
        }
        return argument;
    }
}
