/*
 * Creates filter objects from a name, or from a name and a CSS value. Each factory lowercases the
 * name, compares it against fixed looked-up keys and builds the matching subclass from the
 * caller's original name. The factories return null when no key matches or when a constructor
 * throws CodedException. The name-only factory knows four keys, and each of these is also accepted
 * by the name-and-value factory. GetLabel renders the stored name and optional value inside
 * parentheses.
 */
using System.Text;

internal abstract class FilterBase2 : FilterBase
{
    private string name;
    /// <summary>
    /// This is null for filters built from a name alone, which changes the form of the label.
    /// </summary>
    private CssValue value;

    protected FilterBase2(string name)
    {
        this.name = name;
    }

    protected FilterBase2(string name, CssValue value) : this(name)
    {
        this.value = value;
    }

    public static FilterBase2 CreateByName(string name)
    {
        FilterBase2 result;
        try
        {
            // ToLower uses the current culture. A null name throws NullReferenceException here,
            // and the catch below does not catch it.
            string key = name.ToLower();
            if (key == StringTable5.Lookup(-844749415))
                result = new LengthLimitRule(name);
            else if (key == StringTable5.Lookup(-844957648))
                result = new CountFilter(name);
            else if (key == StringTable5.Lookup(-844957490))
                result = new OrderRule(name);
            else if (key == StringTable5.Lookup(-844987285))
                result = new NodeFilter2(name);
            else
                result = null;
        }
        catch (CodedException)
        {
            // A CodedException from a subclass constructor is turned into a null result, the same
            // as an unknown name.
            result = null;
        }

        return result;
    }
    
    public static FilterBase2 CreateByNameAndValue(string name, CssValue value)
    {
        try
        {
            // Keys are tested in order and the first match returns. For example, "Foo" is compared
            // as "foo" but passed to the constructor as "Foo".
            string key = name.ToLower();
            if (key == StringTable5.Lookup(-844738425))
                return new WeightRule(name, value);
            if (key == StringTable5.Lookup(-844676784))
                return new ThresholdRule(name, value);
            if (key == StringTable5.Lookup(-844736551))
                return new TimeOffsetCondition(name, value);
            if (key == StringTable5.Lookup(-844736841))
                return new ExactMatchRule(name, value);
            if (key == StringTable5.Lookup(-844676799))
                return new TimeFilter(name, value);
            if (key == StringTable5.Lookup(-844677083))
                return new ThresholdCheck(name, value);
            if (key == StringTable5.Lookup(-844957556))
                return new DimensionMatchRule(name, value);
            if (key == StringTable5.Lookup(-844957514))
                return new IntervalRule(name, value);
            if (key == StringTable5.Lookup(-844957361))
                return new AboveMinimumRule(name, value);
            if (key == StringTable5.Lookup(-844957352))
                return new Rule(name, value);
            if (key == StringTable5.Lookup(-844957324))
                return new MinimumRule(name, value);
            if (key == StringTable5.Lookup(-844957428))
                return new DeadlineRule(name, value);
            if (key == StringTable5.Lookup(-844957404))
                return new OffsetRule(name, value);
            if (key == StringTable5.Lookup(-844957543))
                return new AlignmentRule(name, value);
            if (key == StringTable5.Lookup(-844957390))
                return new CompositeRule(name, value);
            if (key == StringTable5.Lookup(-844749415))
                return new LengthLimitRule(name, value);
            if (key == StringTable5.Lookup(-844957475))
                return new IndexRule(name, value);
            if (key == StringTable5.Lookup(-844957459))
                return new MaxCountRule(name, value);
            if (key == StringTable5.Lookup(-844957648))
                return new CountFilter(name, value);
            if (key == StringTable5.Lookup(-844957490))
                return new OrderRule(name, value);
            if (key == StringTable5.Lookup(-844957443))
                return new RangeRule(name, value);
            if (key == StringTable5.Lookup(-844957240))
                return new ThresholdFilter(name, value);
            if (key == StringTable5.Lookup(-844957213))
                return new AspectRule(name, value);
            if (key == StringTable5.Lookup(-844957186))
                return new CssValueMatcher(name, value);
            if (key == StringTable5.Lookup(-844987285))
                return new NodeFilter2(name, value);
            return null;
        }
        catch (CodedException)
        {
            return null;
        }
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        // Without a value the label is "(name)". With a value, the value's CSSText is inserted
        // through a looked-up format string before the closing parenthesis.
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('(');
        stringBuilder.Append(name);
        if (value != null)
            stringBuilder.AppendFormat(StringTable5.Lookup(-844957309), value.CSSText);
        stringBuilder.Append(')');
        return stringBuilder.ToString();
    }
}
