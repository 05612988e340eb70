/// <summary>
/// Two attribute descriptors, each with a one-entry keyword table built in its static constructor.
/// PresentationAttributeInfo describes an inherited attribute whose initial value is Auto; at
/// resolution a null or Auto value is swapped for AutoResolved before the base class resolves it.
/// ListValueInfo describes a non-inherited number-list attribute whose initial value is None.
/// ParseValue turns a token chain into a ValueList, the single keyword None, or a value built
/// straight from a token. MergeList then makes sure every item is followed by a partner value,
/// adding a default one where the list lacks it.
/// </summary>
internal sealed class PresentationAttributeInfo : PresentationAttributeInfoBase
{
   private static Registry2<CssValue> valueTable;

   static PresentationAttributeInfo()
   {
      valueTable = new Registry2<CssValue>();
      valueTable.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Auto);
   }

   public override string GetAttributeName()
   {
      return StringTable5.Lookup(-844675666);
   }

   public override ValueKind3 GetValueType()
   {
      return ValueKind3.Auto;
   }

   public override bool IsInherited()
   {
      return true;
   }

   public override CssValue GetInitialValue()
   {
      return Registry6.Defaults.Auto;
   }

   public override Registry2<CssValue> GetValueTable()
   {
      return valueTable;
   }

   public override CssValue ResolveValue(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration style, CssValue value, int index)
   {
      if (value == null || Registry6.Defaults.Auto == value)
      {
         value = Registry6.Defaults.AutoResolved;
      }

      return base.ResolveValue(element, context, dataType, style, value, index);
   }
}

internal sealed class ListValueInfo : CodecBase
{
   private static Registry2<CssValue> valueTable;

   static ListValueInfo()
   {
      valueTable = new Registry2<CssValue>();
      valueTable.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.None);
   }

   public override string GetAttributeName()
   {
      return StringTable5.Lookup(-844955784);
   }

   public override ValueKind3 GetValueType()
   {
      return ValueKind3.NumberList;
   }

   public override bool IsInherited()
   {
      return false;
   }

   public override CssValue GetInitialValue()
   {
      return Registry6.Defaults.None;
   }

   public override Registry2<CssValue> GetValueTable()
   {
      return valueTable;
   }

   /// <summary>
   /// Walks the token chain from the given token onward; a null token yields an empty list.
   /// </summary>
   public override CssValue ParseValue(Token4 token, ParseContext context)
   {
      var list = new ValueList();
      for (; token != null; token = token.GetNext())
      {
         var tokenType = token.GetTokenType();
         switch (tokenType)
         {
            case 13:
               // Two type-13 tokens in a row are rejected; a single one becomes a value of the
               // token's number with 1 as the second argument.
               if (token.GetNext() != null && token.GetNext().GetTokenType() == 13)
               {
                  throw ParseErrors.ConsecutiveNumbers(GetAttributeName());
               }

               list.Add(new PercentageValue2(token.GetNumericValue(), 1));
               break;
            case 35:
               if (GetValueTable().Get(token.GetStringValue()) != null)
               {
                  // The table keyword must be the only token in the chain; alone, it yields None
                  // and parsing stops.
                  if (token.GetPrevious() != null || token.GetNext() != null)
                  {
                     throw ParseErrors.KeywordNotAlone(token.GetStringValue());
                  }

                  return Registry6.Defaults.None;
               }

               list.Add(CssTextValue.CreateWide(token.GetStringValue()));
               break;
            case 66:
               // A type-66 token ends parsing at once, and any list already built is discarded.
               return CssValue2.FromToken(token);
            default:
               throw ParseErrors.UnexpectedToken(token.GetTokenType());
         }
      }

      return list;
   }

   /// <summary>
   /// None passes through unchanged; any other value is cast to ValueList, and each item must be a
   /// PrimitiveValue.
   /// </summary>
   public override CssValue MergeList(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration style, CssValue value, int index)
   {
      if (value == Registry6.Defaults.None)
      {
         return value;
      }

      var source = (ValueList)value;
      var merged = new ValueList();
      for (var i = 0; i < source.Length; i++)
      {
         merged.Add(source[i]);
         // An item followed by a primitive of type 1 is kept together with it; otherwise a default
         // value is inserted after it. For example, [a, b(type 1), c] becomes [a, b, c, default].
         if (i + 1 == source.Length || ((PrimitiveValue)source[i + 1]).PrimitiveType != 1)
         {
            merged.Add(new PercentageValue2(1, 1));
         }
         else
         {
            merged.Add(source[i + 1]);
            i++;
         }
      }

      return merged;
   }
}
