/*
 * Base for numeric tokens that keep their parsed number and its source span. ToLength converts a
 * dimension, percentage or bare-number token into a Length. A dimension with an unknown unit name
 * is reported into the error list, with its span and value, and returns null. A token of any other
 * subtype throws.
 */
using System;
using System.Runtime.CompilerServices;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal abstract class CssValue : Token
{
    private readonly NumericValue valueSource;
    private readonly TextSpan span;
    public override abstract string ToString();

    protected CssValue(NumericValue valueSource, TextSpan span)
    {
        this.valueSource = valueSource;
        this.span = span;
    }

    public NumericValue GetValueSource()
    {
        return valueSource;
    }

    [SpecialName]
    public TextSpan Span()
    {
        return span;
    }

    internal static Length? ToLength(CssValue token, ValueItemList errors)
    {
        // A null list is replaced by ValueItemList.Empty, so the unit-error path below can always
        // call Add.
        if(errors == null)
        {
            errors = ValueItemList.Empty;
        }

        DimensionToken dimension = token as DimensionToken;
        if(dimension != null)
        {
            // The unit name is lowered and trimmed before lookup, so an upper-case or padded name
            // resolves like its plain lower-case form.
            string unitName = dimension.GetUnit().ToLowerInvariant().Trim();
            Length.Unit unit = Length.GetUnitFromName(unitName);
            if(unit == Length.Unit.None)
            {
                TextSpan location = ((CssValue)dimension).Span();
                string message = string.Format(StringResolver.Resolve(-1069124893), unitName, dimension.GetValueSource().ToString());
                errors.Add(new NamedOwner(location, message));
                return null;
            }

            // The Length keeps the token's own NumericValue rather than a converted number.
            return Length.FromSource(dimension.GetValueSource(), unit);
        }

        PercentageToken percentage = token as PercentageToken;
        if(percentage != null)
        {
            return Length.FromSource(percentage.GetValueSource(), Length.Unit.Percent);
        }

        NumericToken number = token as NumericToken;
        if(number != null)
        {
            // A bare number yields a Length with Unit.None. Only for a dimension is Unit.None
            // treated as an error.
            return Length.FromSource(number.GetValueSource(), Length.Unit.None);
        }

        // Any other CssValue subtype throws, naming its runtime type, value source and text.
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069124956), token.GetType().FullName, token.GetValueSource().ToString(), token.ToString()));
    }
}
