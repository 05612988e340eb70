/*
 * Collects several editor pieces: a process-wide usage counter, a CSS @supports rule node, a
 * parser for box-shorthand and single-side widths, value types for border-style and
 * text-align-last, an SVG-backed named value, and a key-driven character transformer. The counter
 * adds amounts under locks, but only while the license manager's evaluation flag is non-zero, and
 * it starts a background report once enough time or volume has built up. The parser methods share
 * one ComponentValueReader. They consume tokens, rewind one step when a peeked identifier is not a
 * keyword, and append problems to an error list instead of throwing. The value types write
 * themselves as markup attributes through MarkupWriter, naming the property with a resolved
 * string.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Text;
using System;

/// <summary>
/// Holds running totals for the process through one static instance. Each total sits in a
/// one-element array guarded by its own lock object, so callers on different threads can add and
/// read without losing updates.
/// </summary>
internal sealed class UsageCounter
{
    private decimal[] decimalTotal = new decimal[1];
    private long[] longTotal = new long[1];
    private readonly object longLock = new object();
    private readonly object decimalLock = new object();
    private long[] lastReportTicks = new long[1];
    private readonly object reportLock = new object();
    internal long[] lastEventTicks = new long[1];
    internal int[] eventCount = new int[1];
    internal readonly object eventLock = new object();
    internal long[] lastSampleTicks = new long[1];
    internal readonly object sampleLock = new object();

    /// <summary>
    /// The event and sample timestamps start at -1 so they can be told apart from a real DateTime
    /// tick value. lastReportTicks is left at 0, so the first due check sees a huge elapsed time.
    /// </summary>
    private UsageCounter()
    {
        lastEventTicks[0] = -1L;
        eventCount[0] = 0;
        lastSampleTicks[0] = -1L;
    }

    /// <summary>
    /// Built eagerly by the static initializer, so GetInstance never returns null and never creates
    /// a second counter.
    /// </summary>
    private static readonly UsageCounter instance = new UsageCounter();

    /// <summary>
    /// Volume threshold used only by AddDecimal; AddLong compares its count against 30 instead.
    /// </summary>
    private const decimal DecimalThreshold = 100m;

    public static UsageCounter GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Reads the shared report timestamp under reportLock so a 64-bit read cannot tear against a
    /// concurrent SetLastReportTicks.
    /// </summary>
    private long GetLastReportTicks()
    {
        long ticks = 0L;
        lock (reportLock)
        {
            ticks = lastReportTicks[0];
        }

        return ticks;
    }

    private void SetLastReportTicks(long ticks)
    {
        lock (reportLock)
        {
            lastReportTicks[0] = ticks;
        }
    }

    /// <summary>
    /// Converts to decimal before accumulating and always asks for a due check. The cast throws
    /// OverflowException for NaN, infinity or values outside decimal range, so such input never
    /// reaches the total.
    /// </summary>
    internal void AddDouble(double value)
    {
        AddDecimal((decimal)value, true);
    }

    internal void AddCount(long value)
    {
        AddLong(value, true);
    }

    /// <summary>
    /// Does nothing when the evaluation flag is zero, so totals only grow in evaluation mode. The
    /// add and the read of the new total happen under one lock, so the total used in the due check
    /// includes this call's value.
    /// </summary>
    internal void AddLong(long value, bool reportIfDue)
    {
        if (((int)LicenseManager.GetEvaluationFlag()) == 0)
        {
            return;
        }

        long total = 0L;
        lock (longLock)
        {
            longTotal[0] += value;
            total = longTotal[0];
        }

        if (reportIfDue)
        {
            bool report = false;
            // DateTime ticks are 100 ns each, so 432000000000 is 12 hours and 50000000 is 5
            // seconds. A report is due after 12 hours in any case, or after 5 seconds once the
            // count exceeds 30. Example: 31 calls 6 seconds after the last report trigger one.
            long elapsed = DateTime.Now.Ticks - GetLastReportTicks();
            if ((elapsed > 432000000000L) || ((elapsed > 50000000L) && (total > 30L)))
            {
                report = true;
            }

            if (report)
            {
                // ReportUsage runs on a new thread so the caller is not blocked. The timestamp is
                // stamped after the start, so calls in the next 5 seconds see a small elapsed time
                // and do not start another report.
                System.Threading.Thread reportThread = new System.Threading.Thread(LicenseManager.GetCurrent().ReportUsage);
                reportThread.Start();
                SetLastReportTicks(System.DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Same flow as AddLong, but it sums decimals under decimalLock and compares the sum against
    /// DecimalThreshold, so a burst only counts as due once it exceeds 100.
    /// </summary>
    internal void AddDecimal(decimal value, bool reportIfDue)
    {
        if (((int)LicenseManager.GetEvaluationFlag()) == 0)
        {
            return;
        }

        bool report;
        long elapsed;
        decimal total;
        total = default(decimal);
        lock (decimalLock)
        {
            decimalTotal[0] += value;
            total = decimalTotal[0];
        }

        if (reportIfDue)
        {
            report = false;
            elapsed = DateTime.Now.Ticks - GetLastReportTicks();
            if ((elapsed > 432000000000L) || ((elapsed > 50000000L) && (total > DecimalThreshold)))
            {
                report = true;
            }

            if (report)
            {
                System.Threading.Thread reportThread = new System.Threading.Thread(LicenseManager.GetCurrent().ReportUsage);
                reportThread.Start();
                SetLastReportTicks(System.DateTime.Now.Ticks);
            }
        }
    }

    /// <summary>
    /// Reads the decimal sum and resets it to zero inside one lock. An amount added by another
    /// thread lands either in the returned value or in the fresh total, and is never dropped
    /// between the read and the reset.
    /// </summary>
    internal decimal TakeDecimalTotal()
    {
        decimal total;
        total = default(decimal);
        lock (decimalLock)
        {
            total = decimalTotal[0];
            decimalTotal[0] = default(decimal);
        }

        return total;
    }

    /// <summary>
    /// Returns the count and zeroes it atomically under longLock, the same lock AddLong uses.
    /// </summary>
    internal long TakeCount()
    {
        long total = 0L;
        lock (longLock)
        {
            total = longTotal[0];
            longTotal[0] = 0L;
        }

        return total;
    }
}

internal sealed class SupportsRule : CompositeNode, System.IEquatable<SupportsRule>
{
    private ClassName condition;

    /// <summary>
    /// Both the constructor and SetCondition reject null, so condition is never null and
    /// SerializeTo and AreEqual can dereference it without a check.
    /// </summary>
    internal SupportsRule(ClassName condition)
            : base()
    {
        if (condition == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069057168));
        }

        this.condition = condition;
    }

    public ClassName GetCondition()
    {
        return condition;
    }

    public void SetCondition(ClassName value)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069057267));
        }

        condition = value;
    }

    [SpecialName]
    public override CssRuleKind GetRuleKind()
    {
        return CssRuleKind.Supports;
    }

    [SpecialName]
    public override string GetRuleName()
    {
        return StringResolver.GetString(-1069057254);
    }

    /// <summary>
    /// Borrows a pooled StringBuilder, writes into it through a StringWriter, and hands it back to
    /// the pool, which returns the built text. Disposing the writer before Release ensures
    /// everything written has reached the builder.
    /// </summary>
    public override string Serialize(ISerializationOptions options)
    {
        System.Text.StringBuilder builder = StringBuilderPool.Acquire();
        using (System.IO.StringWriter writer = new System.IO.StringWriter(builder))
        {
            SerializeTo(options, writer);
        }

        return StringBuilderPool.Release(builder);
    }

    /// <summary>
    /// When pretty printing, the indent is one tab per tree level below the first, so a node at
    /// depth 2 gets one tab. Depth must be at least 1 in that mode, because a negative count makes
    /// the string constructor throw. The closing brace reuses the same indent.
    /// </summary>
    public override void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        string indent = options.IsPrettyPrint() ? new string('\t', (((ChainNodeBase)this).GetDepth() - 1)) : string.Empty;
        writer.Write(indent);
        writer.Write('@');
        writer.Write(StringResolver.GetString(-1069057238));
        writer.Write(' ');
        writer.Write(condition.ToString());
        writer.Write(' ');
        writer.Write(StringResolver.GetString(-1069068298));
        // A newline after the header only in pretty mode, so compact output keeps the header and
        // the first child on one line.
        if (options.IsPrettyPrint())
        {
            writer.WriteLine();
        }

        WriteChildren(options, writer);
        writer.Write(indent);
        writer.Write('}');
    }

    /// <summary>
    /// Two rules are equal when they are the same reference, or both sit under the same parent
    /// object, share the same Children() object and have equal conditions. Parent and children are
    /// compared by reference, not by content.
    /// </summary>
    public static bool AreEqual(SupportsRule first, SupportsRule second)
    {
        if ((object)first == (object)second)
        {
            return true;
        }

        if ((second == null) || (first == null))
        {
            return false;
        }

        return ((object)((ChainNodeBase)first).GetParent() == (object)((ChainNodeBase)second).GetParent()) && ((object)first.Children() == (object)second.Children()) && first.condition.Equals(second.condition);
    }

    public bool Equals(SupportsRule other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(CssItem other)
    {
        return AreEqual(this, other as SupportsRule);
    }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj as SupportsRule);
    }
}

/// <summary>
/// Turns component values into margin-style values, either the four-side shorthand or a single
/// side.
/// </summary>
internal static class BoxValueParser
{
    /// <summary>
    /// Reads either one of three keyword identifiers or one to four widths. After each width, a
    /// true IsImportantAhead ends parsing with what has been read so far. Sides expand as in CSS
    /// shorthand: one value sets all four, two set top/bottom and right/left, three set top,
    /// right/left and bottom. Example: 1px 2px 3px gives top 1px, right 2px, bottom 3px, left 2px.
    /// Any failure records an error and returns null.
    /// </summary>
    public static MarginStyle ParseBoxValue(ComponentValueReader reader, ValueItemList errors)
    {
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.GetString(-1069150240)));
            return null;
        }

        ComponentValue current = reader.Consume();
        MarginStyle keyword;
        string name;
        // Only a plain token (default block kind) that is an identifier can be a keyword. Anything
        // else is rewound so ParseWidth reads it again from the start.
        if (current.GetKind() == default(ComponentValue.BlockKind) && (current.GetToken().GetKind() == CssTokenKind.IdentifierToken))
        {
            name = ((IdentifierValue)(object)current.GetToken()).GetName();
            keyword = null;
            if (string.Equals(StringResolver.GetString(-1069031508), name))
            {
                keyword = MarginStyle.One;
            }
            else if (string.Equals(StringResolver.GetString(-1069031580), name))
            {
                keyword = MarginStyle.Two;
            }
            else if (string.Equals(StringResolver.GetString(-1069031620), name))
            {
                keyword = MarginStyle.Three;
            }

            if (keyword != null)
            {
                return FinishValue<MarginStyle>(reader, current, keyword, errors);
            }

            // The identifier was not a keyword, so the reader steps back one value and ParseWidth
            // sees it. ParseWidth then either accepts it as its one allowed identifier or reports
            // it.
            reader.Rewind(1);
        }
        else
        {
            reader.Rewind(1);
        }

        System.Nullable<WidthValue> firstValue = ParseWidth(reader, errors);
        if (!firstValue.HasValue)
        {
            // The message quotes the first consumed value, even though ParseWidth has also logged
            // its own, more specific error.
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.GetString(-1069150290), current.ToString())));
            return null;
        }

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
        {
            return MarginStyle.FromUniform(firstValue.Value);
        }

        System.Nullable<WidthValue> secondValue = ParseWidth(reader, errors);
        if (!secondValue.HasValue)
        {
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.GetString(-1069150454), firstValue.Value.SerializeValue(), reader.Previous().ToString())));
            return null;
        }

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
        {
            return new MarginStyle(MarginTop.FromValue(firstValue.Value), MarginRightValue.FromValue(secondValue.Value), MarginBottomValue.FromKeyword(firstValue.Value), MarginLeft.FromValue(secondValue.Value));
        }

        System.Nullable<WidthValue> thirdValue = ParseWidth(reader, errors);
        if (!thirdValue.HasValue)
        {
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.GetString(-1069150579), firstValue.Value.SerializeValue(), secondValue.Value.SerializeValue(), reader.Previous().ToString())));
            return null;
        }

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
        {
            return new MarginStyle(MarginTop.FromValue(firstValue.Value), MarginRightValue.FromValue(secondValue.Value), MarginBottomValue.FromKeyword(thirdValue.Value), MarginLeft.FromValue(secondValue.Value));
        }

        System.Nullable<WidthValue> fourthValue = ParseWidth(reader, errors);
        if (!fourthValue.HasValue)
        {
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.GetString(-1069150700), firstValue.Value.SerializeValue(), secondValue.Value.SerializeValue(), thirdValue.Value.SerializeValue(), reader.Previous().ToString())));
            return null;
        }

        reader.ConsumeWhitespace();
        if (reader.IsImportantAhead())
        {
            return new MarginStyle(MarginTop.FromValue(firstValue.Value), MarginRightValue.FromValue(secondValue.Value), MarginBottomValue.FromKeyword(thirdValue.Value), MarginLeft.FromValue(fourthValue.Value));
        }

        // Four widths were read and the reader still does not signal the end of the value, so
        // extra input follows. The message includes the kind and text of the next value.
        errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.GetString(-1069153981), firstValue.Value.SerializeValue(), secondValue.Value.SerializeValue(), thirdValue.Value.SerializeValue(), fourthValue.Value.SerializeValue(), reader.Peek().GetKind().ToString(), reader.Peek().ToString())));
        return null;
    }

    /// <summary>
    /// Parses the value of one side. The Side argument picks which side-specific type the keyword
    /// or width is wrapped in.
    /// </summary>
    public static CssValueBase2 ParseSideValue(ComponentValueReader reader, GalnoRas.Editor.HtmlCss.Css.DataTypes.Side side, ValueItemList errors)
    {
        // Rejects Side values outside the enum, so each switch's default branch is reached only by
        // Side.Left.
        if (!System.Enum.IsDefined(side.GetType(), side))
        {
            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.GetString(-1069062327), (int)side, side.GetType());
        }

        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            errors.Add(new NamedOwner(reader.GetSpan(), string.Format(StringResolver.GetString(-1069154198), side)));
            return null;
        }

        CssValueBase2 keyword;
        ComponentValue current = reader.Consume();
        CssValueBase2 value;
        string name;
        if (current.GetKind() == default(ComponentValue.BlockKind) && (current.GetToken().GetKind() == CssTokenKind.IdentifierToken))
        {
            name = ((IdentifierValue)(object)current.GetToken()).GetName();
            keyword = null;
            // Each of the three keyword identifiers maps to a keyword value of the requested side,
            // chosen by the switch below.
            if (string.Equals(StringResolver.GetString(-1069031508), name))
            {
                switch (side)
                {
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top:
                        keyword = MarginTop.Initial;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right:
                        keyword = MarginRightValue.Inherit;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom:
                        keyword = MarginBottomValue.Inherit;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left:
                    default:
                        keyword = MarginLeft.Initial;
                        break;
                }
            }
            else if (string.Equals(StringResolver.GetString(-1069031580), name))
            {
                switch (side)
                {
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top:
                        keyword = MarginTop.Inherit;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right:
                        keyword = MarginRightValue.Initial;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom:
                        keyword = MarginBottomValue.Initial;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left:
                    default:
                        keyword = MarginLeft.Inherit;
                        break;
                }
            }
            else if (string.Equals(StringResolver.GetString(-1069031620), name))
            {
                switch (side)
                {
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top:
                        keyword = MarginTop.Unset;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right:
                        keyword = MarginRightValue.Unset;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom:
                        keyword = MarginBottomValue.Unset;
                        break;
                    case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left:
                    default:
                        keyword = MarginLeft.Unset;
                        break;
                }
            }

            if (keyword != null)
            {
                return FinishValue<CssValueBase2>(reader, current, keyword, errors);
            }

            reader.Rewind(1);
        }
        else
        {
            reader.Rewind(1);
        }

        // When ParseWidth fails, null is returned without a further error, because ParseWidth has
        // already recorded why.
        System.Nullable<WidthValue> width = ParseWidth(reader, errors);
        if (width.HasValue)
        {
            switch (side)
            {
                case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Top:
                    value = MarginTop.FromValue(width.Value);
                    break;
                case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Right:
                    value = MarginRightValue.FromValue(width.Value);
                    break;
                case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Bottom:
                    value = MarginBottomValue.FromKeyword(width.Value);
                    break;
                case GalnoRas.Editor.HtmlCss.Css.DataTypes.Side.Left:
                default:
                    value = MarginLeft.FromValue(width.Value);
                    break;
            }

            // The first consumed value is passed on as the source, so a trailing-input error
            // describes the value that came before it.
            return FinishValue<CssValueBase2>(reader, current, value, errors);
        }

        return null;
    }

    /// <summary>
    /// Makes sure a parsed value is followed only by whitespace and then the end of input or a
    /// semicolon. Any other value records an error and yields null.
    /// </summary>
    private static T FinishValue<T>(ComponentValueReader reader, ComponentValue source, T value, ValueItemList errors)
            where T : class, IOptionalValue
    {
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd())
        {
            return value;
        }

        ComponentValue next = reader.Consume();
        if (next.GetKind() == default(ComponentValue.BlockKind) && (next.GetToken().GetKind() == CssTokenKind.SemicolonToken))
        {
            // The semicolon is pushed back so the caller that splits declarations still sees it.
            reader.Rewind(1);
            return value;
        }

        errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.GetString(-1069027458), source.GetKind(), source.ToString(), next.GetKind(), next.ToString())));
        return default(T);
    }

    /// <summary>
    /// Reads one width: a percentage, a dimension with a known unit, a unitless zero, or one
    /// accepted identifier. Blocks, other identifiers and other tokens are reported to errors and
    /// return an empty nullable, which callers treat as failure.
    /// </summary>
    private static System.Nullable<WidthValue> ParseWidth(ComponentValueReader reader, ValueItemList errors)
    {
        if (reader == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069154284));
        }

        if (errors == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069154271));
        }

        reader.ConsumeWhitespace();
        ComponentValue current = reader.Consume();
        // Consume can return null when nothing is left, which is reported at the reader's current
        // span.
        if (current == null)
        {
            errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.GetString(-1069154242)));
            return default(System.Nullable<WidthValue>);
        }

        if (current.GetKind() == ComponentValue.BlockKind.FunctionBlock)
        {
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.GetString(-1069153289), current.GetFunctionBlock().ToString())));
            return default(System.Nullable<WidthValue>);
        }

        if (current.GetKind() == ComponentValue.BlockKind.SimpleBlock)
        {
            errors.Add(new NamedOwner(current.GetRawValue(), string.Format(StringResolver.GetString(-1069153445), current.GetSimpleBlock().ToString())));
            return default(System.Nullable<WidthValue>);
        }

        Token token = current.GetToken();
        if (token.GetKind() == CssTokenKind.PercentageToken)
        {
            return new System.Nullable<WidthValue>(WidthValue.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromSource(((PercentageToken)(object)token).GetValueSource(), GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
        }

        if (token.GetKind() == CssTokenKind.DimensionToken)
        {
            DimensionToken dimension = (DimensionToken)(object)token;
            GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit unit = GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.GetUnitFromName(dimension.GetUnit());
            // GetUnitFromName returns the default Unit for names it does not know, so the default
            // value signals an unknown unit here.
            if (unit == default(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit))
            {
                errors.Add(new NamedOwner(((CssValue)dimension).Span(), string.Format(StringResolver.GetString(-1069153495), dimension.GetUnit(), dimension.ToString())));
                return default(System.Nullable<WidthValue>);
            }

            return new System.Nullable<WidthValue>(WidthValue.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromSource(dimension.GetValueSource(), unit)));
        }

        if (token.GetKind() == CssTokenKind.NumberToken)
        {
            NumericToken number = (NumericToken)(object)token;
            // A bare number is accepted only when it is zero. Example: 0 becomes
            // Length.UnitlessZero, while 5 is reported as an error.
            if (!number.GetValueSource().IsZero())
            {
                errors.Add(new NamedOwner(((CssValue)number).Span(), string.Format(StringResolver.GetString(-1069153558), number.ToString())));
                return default(System.Nullable<WidthValue>);
            }

            return new System.Nullable<WidthValue>(WidthValue.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero));
        }

        if (token.GetKind() == CssTokenKind.IdentifierToken)
        {
            IdentifierValue identifier = (IdentifierValue)(object)token;
            if (string.Equals(StringResolver.GetString(-1069072309), identifier.GetName()))
            {
                return new System.Nullable<WidthValue>(WidthValue.FullPercent);
            }

            errors.Add(new NamedOwner(((NamedDeclarationBase)identifier).GetParent(), string.Format(StringResolver.GetString(-1069153644), identifier.GetName())));
            return default(System.Nullable<WidthValue>);
        }

        errors.Add(new NamedOwner(token.Span(), string.Format(StringResolver.GetString(-1069153777), token.GetKind().ToString(), token.ToString())));
        return default(System.Nullable<WidthValue>);
    }
}

/// <summary>
/// Holds a border-style value either as four per-side styles or as one of three keyword forms,
/// marked by a keyword byte from 1 to 3. Zero means the sides are used.
/// </summary>
internal sealed class BorderStyle : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<BorderStyle>
{
    public const string Name = "border-style";
    private readonly byte keyword;

    private BorderStyle2 top;

    private BorderStyle2 right;

    private BorderStyle2 bottom;

    private BorderStyle2 left;

    /// <summary>
    /// Sets every side to BorderStyle2.None. This is the state IsDefault recognises.
    /// </summary>
    public BorderStyle()
        : base()
    {
        top = BorderStyle2.None;
        right = BorderStyle2.None;
        bottom = BorderStyle2.None;
        left = BorderStyle2.None;
    }

    /// <summary>
    /// Used only for the three keyword singletons. The sides are left at their default field values
    /// and are ignored while IsKeyword is true.
    /// </summary>
    private BorderStyle(byte keyword)
        : base()
    {
        this.keyword = keyword;
    }

    /// <summary>
    /// Rejects a side that is itself a keyword, since a keyword cannot be one of four separate
    /// sides. The left side is checked with IsGlobalKeyword, while the other three use IsKeyword.
    /// </summary>
    public BorderStyle(BorderTopStyle top, BorderRightStyle right, BorderBottomStyle bottom, BorderLeftStyle left)
        : base()
    {
        if (top.IsKeyword())
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069117882), StringResolver.GetString(-1069120712));
        }

        if (right.IsKeyword())
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069117882), StringResolver.GetString(-1069120715));
        }

        if (bottom.IsKeyword())
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069117882), StringResolver.GetString(-1069120830));
        }

        if (left.IsGlobalKeyword())
        {
            throw new System.ArgumentException(StringResolver.GetString(-1069117882), StringResolver.GetString(-1069120801));
        }

        this.top = top.ToStyleKind();
        this.right = right.ToEnumValue();
        this.bottom = bottom.ToLengthUnit();
        this.left = left.GetStyleKind();
    }

    public BorderStyle(BorderStyle2 top, BorderStyle2 right, BorderStyle2 bottom, BorderStyle2 left)
        : base()
    {
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.left = left;
    }

    public static readonly BorderStyle Default = new BorderStyle();

    public static readonly BorderStyle OneValueForm = new BorderStyle(1);

    public static readonly BorderStyle TwoValueForm = new BorderStyle(2);

    public static readonly BorderStyle ThreeValueForm = new BorderStyle(3);

    [SpecialName]
    public string GetPropertyName()
    {
        return StringResolver.GetString(-1069137845);
    }

    [SpecialName]
    public bool IsSerializable()
    {
        return false;
    }

    [SpecialName]
    public ValueKind GetValueKind()
    {
        return default(ValueKind);
    }

    /// <summary>
    /// True only for a non-keyword value with all four sides None, which is what the parameterless
    /// constructor produces.
    /// </summary>
    public bool IsDefault
    {
        get
        {
            return ((((keyword == 0) && top.IsNone()) && right.IsNone()) && bottom.IsNone()) && left.IsNone();
        }
    }

    [SpecialName]
    public bool IsKeyword()
    {
        return (keyword >= 1) && (keyword <= 3);
    }

    /// <summary>
    /// A value is redundant when it is default, a keyword, or has the same style on all four sides.
    /// In the all-equal case the style can be written as a single word.
    /// </summary>
    public bool IsRedundant()
    {
        if (IsDefault || IsKeyword())
        {
            return true;
        }

        return ValueValidator2.AllEqual<BorderStyle2>(new BorderStyle2[] { top, right, bottom, left });
    }

    public BorderTopStyle GetTop()
    {
        return BorderTopStyle.FromStyleKind(top);
    }

    public void SetTop(BorderTopStyle value)
    {
        top = value.ToStyleKind();
    }

    public BorderRightStyle GetRight()
    {
        return BorderRightStyle.FromKeyword(right);
    }

    public void SetRight(BorderRightStyle value)
    {
        right = value.ToEnumValue();
    }

    public BorderBottomStyle GetBottom()
    {
        return BorderBottomStyle.FromLength(bottom);
    }

    public void SetBottom(BorderBottomStyle value)
    {
        bottom = value.ToLengthUnit();
    }

    public BorderLeftStyle GetLeft()
    {
        return BorderLeftStyle.FromStyleKind(left);
    }

    public void SetLeft(BorderLeftStyle value)
    {
        left = value.GetStyleKind();
    }

    /// <summary>
    /// Picks the shortest form: the default text, the keyword text, one style when all sides match,
    /// two when top equals bottom and left equals right, and three when only left equals right.
    /// Example: solid dotted solid dotted gives two words, and solid dotted double dotted gives
    /// three.
    /// </summary>
    [SpecialName]
    public string GetValueText()
    {
        if (IsDefault)
        {
            return StringResolver.GetString(-1069024623);
        }

        if (IsKeyword())
        {
            switch (keyword)
            {
                case 1:
                    return StringResolver.GetString(-1069031508);
                case 2:
                    return StringResolver.GetString(-1069031580);
                case 3:
                    return StringResolver.GetString(-1069031620);
                default:
                    throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), keyword));
            }
        }
        else if (this.IsRedundant())
        {
            // IsDefault and IsKeyword were handled above, so this branch is reached only when all
            // four sides are equal.
            return top.GetKeyword();
        }
        else if (top == bottom && left == right)
        {
            return string.Format(StringResolver.GetString(-1069084268), top.GetKeyword(), right.GetKeyword());
        }
        else if (top != bottom && left == right)
        {
            return string.Format(StringResolver.GetString(-1069121096), top.GetKeyword(), right.GetKeyword(), bottom.GetKeyword());
        }
        else
        {
            return string.Format(StringResolver.GetString(-1069049854), top.GetKeyword(), right.GetKeyword(), bottom.GetKeyword(), left.GetKeyword());
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069137845), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069137845), GetValueText(), options, writer);
    }

    /// <summary>
    /// Compares only the four side styles. The keyword byte takes no part, so keyword forms with
    /// equal side fields compare equal.
    /// </summary>
    private static bool AreEqual(BorderStyle first, BorderStyle second)
    {
        if ((object)first == (object)second)
        {
            return true;
        }

        if ((object)second == null)
        {
            return false;
        }

        if ((object)first == null)
        {
            return false;
        }

        return ((first.top == second.top) && (first.right == second.right) && (first.bottom == second.bottom)) && (first.left == second.left);
    }

    public bool Equals(BorderStyle other)
    {
        return AreEqual(this, other);
    }

    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Any object that is not a BorderStyle becomes null after the cast, and AreEqual then returns
    /// false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        BorderStyle other = obj as BorderStyle;
        return AreEqual(this, other);
    }

    public static bool operator ==(BorderStyle first, BorderStyle second)
    {
        return AreEqual(first, second);
    }

    public static bool operator !=(BorderStyle first, BorderStyle second)
    {
        return !AreEqual(first, second);
    }

    /// <summary>
    /// Applies one style to all four sides. It goes through the checking constructor, which throws
    /// if a side conversion yields a keyword.
    /// </summary>
    public static BorderStyle FromStyle(BorderStyle2 style)
    {
        return new BorderStyle(BorderTopStyle.FromStyleKind(style), BorderRightStyle.FromKeyword(style), BorderBottomStyle.FromLength(style), BorderLeftStyle.FromStyleKind(style));
    }
}

/// <summary>
/// Stores text-align-last as one byte: 0 to 6 are alignment values and 7 to 9 the global keywords.
/// The struct's default value is therefore Auto, and IsDefault is true for it.
/// </summary>
internal struct TextAlignLast : IOptionalValue, IStringSerializable, System.IEquatable<IOptionalValue>, System.IEquatable<TextAlignLast>
{
    public const string Name = "text-align-last";

    private readonly byte value;

    private TextAlignLast(byte value)
            : this()
    {
        this.value = value;
    }

    public static readonly TextAlignLast Auto = new TextAlignLast(0);

    public static readonly TextAlignLast Start = new TextAlignLast(1);

    public static readonly TextAlignLast End = new TextAlignLast(2);

    public static readonly TextAlignLast Left = new TextAlignLast(3);

    public static readonly TextAlignLast Right = new TextAlignLast(4);

    public static readonly TextAlignLast Center = new TextAlignLast(5);

    public static readonly TextAlignLast Justify = new TextAlignLast(6);

    public static readonly TextAlignLast Initial = new TextAlignLast(7);

    public static readonly TextAlignLast Inherit = new TextAlignLast(8);

    public static readonly TextAlignLast Unset = new TextAlignLast(9);

    [SpecialName]
    public string GetPropertyName()
    {
        return StringResolver.GetString(-1069135910);
    }

    [SpecialName]
    public bool IsSerializable()
    {
        return true;
    }

    [SpecialName]
    public ValueKind GetValueKind()
    {
        return default(ValueKind);
    }

    /// <summary>
    /// Maps each byte to its resolved keyword text. Values above 9 cannot come from the static
    /// fields and throw InvalidOperationException.
    /// </summary>
    [SpecialName]
    public string GetValueText()
    {
        switch (value)
        {
            case 0:
                return StringResolver.GetString(-1069072309);
            case 1:
                return StringResolver.GetString(-1069118614);
            case 2:
                return StringResolver.GetString(-1069118618);
            case 3:
                return StringResolver.GetString(-1069068612);
            case 4:
                return StringResolver.GetString(-1069068648);
            case 5:
                return StringResolver.GetString(-1069048349);
            case 6:
                return StringResolver.GetString(-1069109796);
            case 7:
                return StringResolver.GetString(-1069031508);
            case 8:
                return StringResolver.GetString(-1069031580);
            case 9:
                return StringResolver.GetString(-1069031620);
            default:
                throw new System.InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), value));
        }
    }

    public bool IsDefault
    {
        get
        {
            return value == 0;
        }
    }

    [SpecialName]
    public bool IsKeyword()
    {
        return (value >= 7) && (value <= 9);
    }

    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.GetString(-1069135910), GetValueText(), options);
    }

    public void SerializeTo(ISerializationOptions options, System.IO.TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.GetString(-1069135910), GetValueText(), options, writer);
    }

    public bool Equals(TextAlignLast other)
    {
        return value == other.value;
    }

    bool System.IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Boxed values of other types, including other IOptionalValue types, fail the type test and
    /// compare unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ValueValidator2.IsNull(obj))
        {
            return false;
        }

        return (obj is TextAlignLast) && Equals((TextAlignLast)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public static bool operator ==(TextAlignLast first, TextAlignLast second)
    {
        return first.Equals(second);
    }

    public static bool operator !=(TextAlignLast first, TextAlignLast second)
    {
        return !first.Equals(second);
    }

    /// <summary>
    /// Matches case-insensitively against the seven alignment names only. The three global
    /// keywords, and any other text, return null, so callers must handle those separately.
    /// </summary>
    public static TextAlignLast? TryFromKeyword(string keyword)
    {
        if (StringResolver.GetString(-1069072309).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Auto;
        }

        if (StringResolver.GetString(-1069118614).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Start;
        }

        if (StringResolver.GetString(-1069118618).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return End;
        }

        if (StringResolver.GetString(-1069068612).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Left;
        }

        if (StringResolver.GetString(-1069068648).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Right;
        }

        if (StringResolver.GetString(-1069048349).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Center;
        }

        if (StringResolver.GetString(-1069109796).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return Justify;
        }

        return default(TextAlignLast?);
    }
}

/// <summary>
/// A named CSS value backed by a parsed SVG image. Its text form is the image's XML content.
/// </summary>
internal sealed class SvgResource : NamedCssValue2
{
    private readonly GalnoRas.Editor.HtmlCss.Resources.Images.Vector.SvgImage image;

    public SvgResource(TextSpan span, HtmlNode2 node, bool isImportant, GalnoRas.Editor.HtmlCss.Resources.Images.Vector.SvgImage image)
            : base(span, node, StringResolver.GetString(-1069087481), isImportant)
    {
        // Null is rejected, so ToString and GetSvgImage can rely on image being set.
        if (image == null)
        {
            throw new System.ArgumentNullException(StringResolver.GetString(-1069213386));
        }

        this.image = image;
    }

    public GalnoRas.Editor.HtmlCss.Resources.Images.Vector.SvgImage GetSvgImage()
    {
        return image;
    }

    public override string ToString()
    {
        return image.XmlContent;
    }
}

/// <summary>
/// Builds three byte tables from a key and seedTable, then derives characters per position from
/// them.
/// </summary>
internal sealed class CharCodec : CharTransformer
{
    internal CharCodec(string key)
            : base(key)
    {
        // The key is read as ASCII in both directions. The loop runs over Primary().Length, so the
        // key must have at least that many characters or indexing throws. Non-ASCII characters
        // become '?' bytes.
        byte[] forward = System.Text.Encoding.ASCII.GetBytes(key);
        byte[] reversed = System.Text.Encoding.ASCII.GetBytes(key);
        System.Array.Reverse(reversed, 0, reversed.Length);
        for (int index = 0; index < Primary().Length; index++)
        {
            // Row 0 of the seed is ANDed with the key, row 1 XORed with the reversed key, and row
            // 2 ORed with the key. Each row fills its own table at the same index.
            Primary()[index] = (byte)(CipherConstants.seedTable[0, index] & forward[index]);
            Secondary()[index] = (byte)(CipherConstants.seedTable[1, index] ^ reversed[index]);
            Tertiary()[index] = (byte)(CipherConstants.seedTable[2, index] | forward[index]);
        }
    }

    internal override char XorChar(string text, int index)
    {
        // Subtracts 10 from the text character and XORs the result with the primary byte at the
        // same index. The index must be valid in both the text and the table.
        return (char)(Primary()[index] ^ (text[index] - 10));
    }

    internal override char OrChar(string text, int index)
    {
        // Ignores the text and combines only the secondary byte with seed row 1 minus 20. The
        // result depends on the position alone.
        return (char)(Secondary()[index] | (CipherConstants.seedTable[1, index] - 20));
    }

    internal override char SelectChar(string text, int index)
    {
        char result = '0';
        // Positions divisible by 3 XOR the tertiary byte with seed row 0, and the others AND it
        // with seed row 1. Example: index 3 takes the XOR branch and index 4 the AND branch.
        if ((index % 3) == 0)
        {
            result = (char)(Tertiary()[index] ^ CipherConstants.seedTable[0, index]);
        }
        else
        {
            result = (char)(Tertiary()[index] & CipherConstants.seedTable[1, index]);
        }

        return result;
    }

    /// <summary>
    /// Returns a fresh codec for another key. Its tables are built from that key and leave this
    /// instance's tables unchanged.
    /// </summary>
    internal override CharTransformer CreateFor(string key)
    {
        return new CharCodec(key);
    }
}
