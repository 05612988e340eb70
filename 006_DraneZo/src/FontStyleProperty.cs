/*
 * Parses and resolves a two-axis position value made of the Left, Center, Right, Top and Bottom
 * palette keywords mixed with offsets. ComputeValue reads tokens one at a time from the
 * IMeasurement chain and walks a ParseState machine. It rejects bad orders by throwing the
 * exception built by CharUtils.DuplicateName, and returns the raw tokens as a CssValueList.
 * ResolveValue then works out which keyword belongs to which axis. It emits either two values
 * (horizontal, vertical) or four (horizontal keyword, its offset, vertical keyword, its offset),
 * with keywords turned into 0%, 50% or 100%. The initial value is the pair 0% 0%.
 */
using System.Text;

internal sealed class FontStyleProperty : ResolverBase4
{
    /// <summary>
    /// Each state records what the previous tokens were; Done accepts no further token.
    /// </summary>
    private enum ParseState
    {
        Start = 0,
        AfterLength = 1,
        Done = 2,
        AfterSecondKeyword = 3,
        AfterKeyword = 4,
        ExpectKeyword = 5,
        AfterCenter = 6
    }

    /// <summary>
    /// Maps the registered keyword strings to the five shared palette values, which ComputeValue
    /// and ResolveValue compare tokens against with ==.
    /// </summary>
    private static readonly Registry2<CssValue3> Keywords;

    static FontStyleProperty()
    {
        Keywords = new Registry2<CssValue3>();
        Keywords.Register(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Left);
        Keywords.Register(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.Center);
        Keywords.Register(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Right);
        Keywords.Register(StringDecoder2.GetString(1580697898), ValueCatalog.Palette.Top);
        Keywords.Register(StringDecoder2.GetString(1580719880), ValueCatalog.Palette.Bottom);
    }

    /// <summary>
    /// Gets the keyword that represents the element.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580680368);
    }

    /// <summary>
    /// Gets the type of the element.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.FontStyle;
    }

    /// <summary>
    /// Gets a value indicating whether the type is inherited.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() => false;


    /// <summary>
    /// Gets a value representing the initial value of the element.
    /// </summary>
    public override CssValue3 GetInitialValue ()
    {
        // Two 0% items, one per axis, in the same horizontal-then-vertical order that ResolveValue
        // produces for the two-value form.
        CssValueList a = new CssValueList ();

        a.AddItem (ValueCatalog.Palette.Percent0);
        a.AddItem (ValueCatalog.Palette.Percent0);

        return a;
    }

    /// <summary>
    /// Gets the keywords accepted by the element.
    /// </summary>
    public override Registry2<CssValue3> GetKeywords()
    {
        return Keywords;
    }

    /// <summary>
    /// Parses up to two keywords with optional offsets.
    /// </summary>
    public override CssValue3 ComputeValue (IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value;
        ParseState state;
        // hasHorizontal and hasVertical remember the axis of the first keyword, so a second
        // keyword naming the same axis can be refused. reuseValue makes the next pass re-examine
        // the current token instead of reading a new one.
        bool reuseValue, hasVertical;
        CssValueList values = new CssValueList ();
        state = ParseState.Start;
        bool hasHorizontal = false;
        hasVertical = false;
        reuseValue = false;
        value = null;

        do
        {
            // A reused token was already appended, so every token read from base.ComputeValue
            // lands in the list once.
            if (reuseValue)
            {
                reuseValue = false;
            }
            else
            {
                value = base.ComputeValue(measurement, engine);
                values.AddItem(value);
            }

            switch (state)
            {
                // First token: Top or Bottom marks the vertical axis, Left or Right the horizontal
                // one, Center commits to neither, and a non-keyword is a leading offset.
                case ParseState.Start:
                    if (HasPrimitiveType(value))
                    {
                        if (value == ValueCatalog.Palette.Center)
                        {
                            state = ParseState.AfterCenter;
                        }
                        else if (value == ValueCatalog.Palette.Top || value == ValueCatalog.Palette.Bottom)
                        {
                            hasVertical = true;
                            state = ParseState.AfterKeyword;
                        }
                        else if (value == ValueCatalog.Palette.Left || value == ValueCatalog.Palette.Right)
                        {
                            hasHorizontal = true;
                            state = ParseState.AfterKeyword;
                        }
                    }
                    else
                    {
                        state = ParseState.AfterLength;
                    }
                    break;

                // After a leading offset, the second token may be another offset or a vertical
                // keyword, but Left or Right throws: "10px top" passes while "10px left" fails.
                case ParseState.AfterLength:
                    if (HasPrimitiveType(value))
                    {
                        if (value == ValueCatalog.Palette.Left || value == ValueCatalog.Palette.Right)
                        {
                            throw CharUtils.DuplicateName(GetKeyName());
                        }
                    }
                    state = ParseState.Done;
                    break;

                case ParseState.Done:
                    throw CharUtils.DuplicateName(GetKeyName());

                // After Center, a keyword is handed on to ExpectKeyword and an offset ends the
                // value.
                case ParseState.AfterCenter:
                    if (HasPrimitiveType(value))
                    {
                        state = ParseState.ExpectKeyword;
                        reuseValue = true;
                        // In a do-while, continue jumps to the loop condition and skips
                        // measurement.Floor(), so the same token is processed again under
                        // ExpectKeyword.
                        continue;
                    }
                    state = ParseState.Done;
                    break;

                case ParseState.AfterKeyword:
                    if (HasPrimitiveType(value))
                    {
                        state = ParseState.ExpectKeyword;
                        reuseValue = true;
                        continue;
                    }
                    // An offset that is the last token after a vertical keyword is refused, so
                    // "top 10px" throws while "left 10px" is kept. The non-short-circuit & calls
                    // Floor() even when hasVertical is false.
                    if (measurement.Floor() == null & hasVertical)
                    {
                        throw CharUtils.DuplicateName(GetKeyName());
                    }
                    state = ParseState.ExpectKeyword;
                    break;

                // The second keyword must belong to the other axis, so "left 5px right" throws.
                // Center moves to Done, so no offset may follow it.
                case ParseState.ExpectKeyword:
                    if (!HasPrimitiveType(value))
                    {
                        throw CharUtils.DuplicateName(GetKeyName());
                    }
                    if (value == ValueCatalog.Palette.Top || value == ValueCatalog.Palette.Bottom)
                    {
                        if (hasVertical)
                        {
                            throw CharUtils.DuplicateName(GetKeyName());
                        }
                        state = ParseState.AfterSecondKeyword;
                    }
                    else if (value == ValueCatalog.Palette.Left || value == ValueCatalog.Palette.Right)
                    {
                        if (hasHorizontal)
                        {
                            throw CharUtils.DuplicateName(GetKeyName());
                        }
                        state = ParseState.AfterSecondKeyword;
                    }
                    else
                    {
                        state = ParseState.Done;
                    }
                    break;

                // Only an offset may follow the second keyword. For example, "left 10px top 20px"
                // runs Start, AfterKeyword, ExpectKeyword, AfterSecondKeyword and ends in Done
                // with a four-item list.
                case ParseState.AfterSecondKeyword:
                    if (HasPrimitiveType(value))
                    {
                        throw CharUtils.DuplicateName(GetKeyName());
                    }
                    state = ParseState.Done;
                    break;
            }

            // The loop ends when no token is left, whatever state it stopped in, so a single
            // keyword or keyword-offset pair is accepted.
            measurement = measurement.Floor();
        }
        while (measurement != null);

        return values;
    }

    /// <summary>
    /// Resolves the parsed keywords into horizontal and vertical components.
    /// </summary>
    public override CssValue3 ResolveValue (Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The list built by ComputeValue is expected here; its length selects the two-value or
        // four-value form.
        CssValueList list = (CssValueList)value;
        CssValue3[] result;

        if (list.Length <= 2)
        {
            result = new CssValue3[2];
            CssValue3 first = list[0];
            // A single token is paired with Center, so "left" resolves to 0% 50%.
            CssValue3 second = list.Length == 1 ? ValueCatalog.Palette.Center : list[1];

            // The pair is swapped only when both are keywords and they are not already
            // horizontal-then-vertical. "top left" becomes 0% 0% with axes exchanged, and "top"
            // alone becomes 50% 0%. Equal keywords such as center center keep their order.
            if (HasPrimitiveType(first) && HasPrimitiveType(second)
                && !(first == ValueCatalog.Palette.Left || first == ValueCatalog.Palette.Right
                     || second == ValueCatalog.Palette.Top || second == ValueCatalog.Palette.Bottom || first == second))
            {
                result[0] = ToHorizontalPercent(second);
                result[1] = ToVerticalPercent(first);
            }
            else
            {
                result[0] = ToHorizontalPercent(first);
                result[1] = ToVerticalPercent(second);
            }
        }
        else
        {
            result = new CssValue3[4];
            CssValue3 firstKeyword, firstOffset, secondKeyword, secondOffset;

            // Three tokens lack one offset. A keyword in slot 1 means the first keyword has none;
            // otherwise the second has none. The missing offset becomes
            // ValueCatalog.Palette.Standard2.
            if (list.Length == 3)
            {
                if (HasPrimitiveType(list[1]))
                {
                    firstKeyword = list[0];
                    firstOffset = ValueCatalog.Palette.Standard2;
                    secondKeyword = list[1];
                    secondOffset = list[2];
                }
                else
                {
                    firstKeyword = list[0];
                    firstOffset = list[1];
                    secondKeyword = list[2];
                    secondOffset = ValueCatalog.Palette.Standard2;
                }
            }
            else
            {
                firstKeyword = list[0];
                firstOffset = list[1];
                secondKeyword = list[2];
                secondOffset = list[3];
            }

            // A horizontal first keyword or a vertical second keyword keeps the order; otherwise
            // the pairs swap, so "bottom 10px right 20px" resolves to 100% 20px 100% 10px.
            if (firstKeyword == ValueCatalog.Palette.Left || firstKeyword == ValueCatalog.Palette.Right
                || secondKeyword == ValueCatalog.Palette.Top || secondKeyword == ValueCatalog.Palette.Bottom)
            {
                result[0] = ToHorizontalPercent(firstKeyword);
                result[1] = firstOffset;
                result[2] = ToVerticalPercent(secondKeyword);
                result[3] = secondOffset;
            }
            else
            {
                result[0] = ToHorizontalPercent(secondKeyword);
                result[1] = secondOffset;
                result[2] = ToVerticalPercent(firstKeyword);
                result[3] = firstOffset;
            }
        }

        return new CssValueList(result);
    }

    /// <summary>
    /// Left, Center and Right become 0%, 50% and 100%. Offsets and any other keyword, including Top
    /// and Bottom, come back unchanged.
    /// </summary>
    private CssValue3 ToHorizontalPercent(CssValue3 value)
    {
        if (!HasPrimitiveType(value))
        {
            return value;
        }

        if (value == ValueCatalog.Palette.Left)
        {
            return ValueCatalog.Palette.Percent0;
        }

        if (value == ValueCatalog.Palette.Center)
        {
            return ValueCatalog.Palette.Percent50;
        }

        if (value == ValueCatalog.Palette.Right)
        {
            return ValueCatalog.Palette.Percent100;
        }

        return value;
    }

    /// <summary>
    /// Top, Center and Bottom become 0%, 50% and 100%; anything else is returned as given.
    /// </summary>
    private CssValue3 ToVerticalPercent(CssValue3 value)
    {
        if (!HasPrimitiveType(value))
        {
            return value;
        }

        if (value == ValueCatalog.Palette.Top)
        {
            return ValueCatalog.Palette.Percent0;
        }

        if (value == ValueCatalog.Palette.Center)
        {
            return ValueCatalog.Palette.Percent50;
        }

        if (value == ValueCatalog.Palette.Bottom)
        {
            return ValueCatalog.Palette.Percent100;
        }

        return value;
    }
}
