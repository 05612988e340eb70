/*
 * Holds a non-empty string that starts from a decoded default. SetValue rejects null with
 * ArgumentNullException and an empty string with ArgumentException, leaving the old value in
 * place. Whitespace-only text is accepted.
 */
using System;

internal sealed class TextHolder2
   {
      private string value;

      internal TextHolder2()
      {
         value = StringDecoder2.GetString(1580700904);
      }

      public string GetValue()
      {
         return value;
      }

      public void SetValue(string szValue)
      {
         if (szValue == null)
         {
            throw new ArgumentNullException(StringDecoder2.GetString(1580700925), StringDecoder2.GetString(1580700918));
         }
         if (szValue.Length == 0)
         {
            throw new ArgumentException(StringDecoder2.GetString(1580700844), StringDecoder2.GetString(1580700925));
         }
         value = szValue;
      }
   }
