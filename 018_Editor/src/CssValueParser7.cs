/*
 * Parses a tab-size value from a ComponentValueReader into a nullable TabSize. Any rejected input
 * adds a NamedOwner error to the list and returns null. ParseValue skips leading whitespace and
 * reads one component. It accepts one of three identifiers, a non-negative number or a
 * non-negative length with a known unit. Each accepted case passes through ParseEnd, which checks
 * that nothing but whitespace, then the end or a semicolon, follows.
 */
#nullable disable
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class CssValueParser7
{
    internal static TabSize? ParseValue(ComponentValueReader reader, ValueItemList errors)
    {
      // The count of skipped whitespace is used only in the empty-value error below.
      int num = reader.ConsumeWhitespace();
      if (reader.IsAtEnd())
      {
        errors.Add(new NamedOwner(reader.GetSpan(), StringResolver.bsm(-1069144448)));
        return new TabSize?();
      }
      ComponentValue value = reader.Consume();
      // Only components of kind 0 go on, because every later check reads the component's token.
      if (value.GetKind() != 0)
      {
        errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069144484), (object) value.GetKind().ToString(), (object) value.ToString())));
        return new TabSize?();
      }
      if (value.GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
      {
        // A semicolon here means the value is empty. Rewinding one step leaves the semicolon
        // unconsumed for whatever reads next.
        reader.Rewind(1);
        errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069131279), (object) num)));
        return new TabSize?();
      }
      if (value.GetToken().GetTokenKind() == CssTokenKind.IdentToken)
      {
        string name = ((IdentifierValue) (object) value.GetToken()).GetName();
        // The three identifiers map to TabSize.MinusOne, MinusTwo and MinusThree, and any other
        // identifier is reported by name.
        if (string.Equals(StringResolver.bsm(-1069031508), name, StringComparison.Ordinal))
          return CssValueParser7.ParseEnd(reader, errors, TabSize.MinusOne);
        if (string.Equals(StringResolver.bsm(-1069031580), name, StringComparison.Ordinal))
          return CssValueParser7.ParseEnd(reader, errors, TabSize.MinusTwo);
        if (string.Equals(StringResolver.bsm(-1069031620), name, StringComparison.Ordinal))
          return CssValueParser7.ParseEnd(reader, errors, TabSize.MinusThree);
        errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069131400), (object) name)));
        return new TabSize?();
      }
      if (value.GetToken().GetTokenKind() == CssTokenKind.NumberToken)
      {
        NumericToken numberToken = (NumericToken) value.GetToken();
        // A token whose numeric kind is Number is rejected. Only other numeric kinds reach AsInt
        // below.
        if (numberToken.GetValueSource().GetKind() == NumericValue.NumericKind.Number)
        {
          errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069131627), (object) numberToken.GetValueSource().ToString())));
          return new TabSize?();
        }
        // Zero is accepted even with a minus sign, so -0 passes as 0, while -3 is reported.
        if (!numberToken.GetValueSource().IsZeroValue() && numberToken.GetValueSource().GetSign() == NumericValue.SignKind.Minus)
        {
          errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069131721), (object) numberToken.GetValueSource().ToString())));
          return new TabSize?();
        }
        return CssValueParser7.ParseEnd(reader, errors, TabSize.FromInteger(numberToken.GetValueSource().AsInt()));
      }
      Length length;
      if (value.GetToken().GetTokenKind() == CssTokenKind.DimensionToken)
      {
        DimensionToken dimension = (DimensionToken) value.GetToken();
        // Unlike the number branch, any minus sign rejects a dimension, including -0 with a unit.
        if (dimension.GetValueSource().GetSign() == NumericValue.SignKind.Minus)
        {
          errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.bsm(-1069130922), (object) dimension.ToString())));
          return new TabSize?();
        }
        // A unit name that Length does not know maps to Unit.None and is reported with both the
        // value and the unit.
        Length.Unit unitFromName = Length.GetUnitFromName(dimension.GetUnit());
        if (unitFromName == Length.Unit.None)
        {
          errors.Add(new NamedOwner(value.GetToken().Span(), string.Format(StringResolver.bsm(-1069131022), (object) dimension.GetValueSource().ToString(), (object) dimension.GetUnit())));
          return new TabSize?();
        }
        length = Length.FromSource(dimension.GetValueSource(), unitFromName);
        return CssValueParser7.ParseEnd(reader, errors, TabSize.FromLength(length));
      }
      // Any other token kind is reported with its kind and text.
      errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.bsm(-1069131140), (object) value.GetToken().GetTokenKind().ToString(), (object) value.GetToken().ToString())));
      return new TabSize?();
    }

    /// <summary>
    /// Returns tabSize only when, after whitespace, the reader is at the end or the next component
    /// is a plain semicolon token. The semicolon is peeked, not consumed, so it stays for the
    /// caller. Any other trailing component makes the whole value fail, and the error records
    /// IsSpecial and the offending component.
    /// </summary>
    private static TabSize? ParseEnd(ComponentValueReader reader, ValueItemList errors, TabSize tabSize)
    {
      reader.ConsumeWhitespace();
      if (reader.IsAtEnd())
        return new TabSize?(tabSize);
      if (reader.Peek().GetKind() == 0 && reader.Peek().GetToken().GetTokenKind() == CssTokenKind.SemicolonToken)
        return new TabSize?(tabSize);
      errors.Add(new NamedOwner(reader.Peek().GetRawValue(), string.Format(StringResolver.bsm(-1069130336), (object) tabSize.IsSpecial(), (object) reader.Peek().GetKind().ToString(), (object) reader.Peek().ToString())));
      return new TabSize?();
    }
}
