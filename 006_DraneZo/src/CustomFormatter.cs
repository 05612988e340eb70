/*
 * Turns a custom picture syntax into .NET format strings for String.Format. Date and time patterns
 * first record the single-quoted spans, then replace tokens outside those spans in a fixed order.
 * The same span list is shifted in place as each replacement changes the text length, so later
 * replacements still skip quoted text. Number patterns are mapped by plain character replacement,
 * and other values fall back to composite formatting. Format dispatches on the argument's runtime
 * type to these methods.
 */
using System;

internal sealed partial class CustomFormatter : System.ICustomFormatter, System.IFormatProvider
{
   
   /// <summary>
   /// Each replacement works on the result of the previous one, so order matters. Computed values
   /// are inserted as literal text through String.Format before DateTime.ToString reads the final
   /// pattern.
   /// </summary>
   public string FormatDate(System.DateTime value, string format)
   {
      
      System.Collections.Generic.List<CustomFormatter.QuotedSpan> quotes = FindQuotes(format);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182722), StringDecoder2.GetString(1581206582), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182743), StringDecoder2.GetString(1581206564), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580441851), StringDecoder2.GetString(1580441663), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580717241), StringDecoder2.GetString(1580565523), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565818), StringDecoder2.GetString(1581182766), quotes);
      // The day of year counts from 1, so 1 February gives 32.
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182753), System.String.Format(StringDecoder2.GetString(1581182779), value.DayOfYear), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565962), System.String.Format(StringDecoder2.GetString(1581182920), value.DayOfYear), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182942), StringDecoder2.GetString(1581182931), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182948), StringDecoder2.GetString(1581182974), quotes);
      // DayOfWeek numbers Sunday as 0, so adding 1 gives Sunday 1 through Saturday 7.
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182960), System.String.Format(StringDecoder2.GetString(1581206731), (int)value.DayOfWeek + 1), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565802), System.String.Format(StringDecoder2.GetString(1581182859), (int)value.DayOfWeek + 1), quotes);
      
      return value.ToString(format);
   }
   
   public string FormatTime(System.TimeSpan value, string format)
   {
      
      System.Collections.Generic.List<CustomFormatter.QuotedSpan> quotes = FindQuotes(format);
      //NOTE: converting TimeSpan to DateTime which should handle 'h' correctly
      int tmpInt1 = value.Hours;
      // Hours 13 to 23 fold to 1 to 11, while 0 stays 0 and 12 stays 12.
      int tmpInt2 = tmpInt1 > 12 ? (tmpInt1-12) : tmpInt1;
      // The hour used is the folded value, so 15:00 gives 3.
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580631438), System.String.Format(StringDecoder2.GetString(1581182879), tmpInt2), quotes);
      
      // Recomputed the same way for the second hour pattern, which uses another decoded number
      // format.
      tmpInt1 = value.Hours;
      tmpInt2 = tmpInt1 > 12 ? (tmpInt1-12) : tmpInt1;
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580711327), System.String.Format(StringDecoder2.GetString(1581182920), tmpInt2), quotes);
      
      tmpInt1 = value.Hours;
      // Uses the 24-hour value, so 15:00 gives 15.
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182892), System.String.Format(StringDecoder2.GetString(1581182879), tmpInt1), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565954), System.String.Format(StringDecoder2.GetString(1581182920), tmpInt1), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580394843), StringDecoder2.GetString(1580723045), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565970), StringDecoder2.GetString(1580711584), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581196872), StringDecoder2.GetString(1580630025), quotes);
      
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580566002), StringDecoder2.GetString(1580565707), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1581182887), StringDecoder2.GetString(1581182905), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580727373), StringDecoder2.GetString(1580630827), quotes);
      format = ReplaceOutsideQuotes(format, StringDecoder2.GetString(1580565946), StringDecoder2.GetString(1581155226), quotes);
      
      // Only the hour, minute, second and millisecond parts are used, so days are dropped: 1 day 2
      // hours formats as 2 hours.
      System.DateTime d = new System.DateTime(2000, 1, 1, value.Hours, value.Minutes, value.Seconds, value.Milliseconds);
      // A decoded prefix is placed before the pattern, and Substring(1) removes the first
      // character of the output.
      return d.ToString(StringDecoder2.GetString(1580706615) + format).Substring(1);
   }
   
   public string FormatNumber(double value, string format)
   {
      
      // Z and 9 become "0" (a required digit), z becomes "#" (an optional digit), and V or v
      // becomes the decimal point. The culture's currency symbol is inserted, and sign markers are
      // kept or blanked depending on value < 0. For example, "zz9V99" becomes "##0.00", and 3.5
      // then gives "3.50".
      format = format.Replace('Z', '0').Replace('V', '.').Replace('v', '.').Replace('z', '#').Replace('9', '0').Replace(StringDecoder2.GetString(1580711834), System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol.Replace(StringDecoder2.GetString(1580704052), StringDecoder2.GetString(1580465928)).Replace(StringDecoder2.GetString(1580709144), StringDecoder2.GetString(1581182899))).Replace(StringDecoder2.GetString(1580565707), System.String.Empty).Replace(StringDecoder2.GetString(1580566002), value < 0 ? System.String.Empty : System.Globalization.CultureInfo.CurrentCulture.NumberFormat.PositiveSign).Replace(StringDecoder2.GetString(1580565802), StringDecoder2.GetString(1581182538)).Replace(StringDecoder2.GetString(1580671752), value < 0 ? StringDecoder2.GetString(1581196378) : System.String.Empty).Replace(StringDecoder2.GetString(1581182557), value < 0 ? StringDecoder2.GetString(1581182548) : System.String.Empty).Replace(StringDecoder2.GetString(1581196378), value < 0 ? StringDecoder2.GetString(1581196378) : StringDecoder2.GetString(1580706615)).Replace(StringDecoder2.GetString(1581182548), value < 0 ? StringDecoder2.GetString(1581182548) : StringDecoder2.GetString(1580706615));
      
      // If the pattern lacks the decoded marker, the marker is appended, followed by one '#' for
      // each character from the culture's decimal separator to the end of value.ToString(). For
      // 3.25, p = 1 and three '#' are added; an integer string has no separator, so nothing is
      // appended.
      if (!PdfUtility.ContainsText(format, StringDecoder2.GetString(1580704052)))
      {
         string tmpString = value.ToString();
         int p = tmpString.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
         if (p >= 0)
            format = format + StringDecoder2.GetString(1580704052) + new string('#', tmpString.Length - p);
      }
      
      return value.ToString(format);
   }
   
   public string FormatString(string value, string format)
   {
      // The format is a composite format string, and value fills placeholder {0}.
      return System.String.Format(format, value);
   }
   
   public string FormatNumber(long value, string format)
   {
      // These overloads widen to double. A long above 2^53 can lose precision in the conversion.
      return FormatNumber((double)value, format);
   }
   
   public string FormatNumber(int value, string format)
   {
      return FormatNumber((double)value, format);
   }
   
   public string FormatNumber(float value, string format)
   {
      return FormatNumber((double)value, format);
   }
   
   /// <summary>
   /// Each search starts one past the previous span's closing quote. For "a'b'c'd", this yields one
   /// span from 1 to 3; the quote at 5 has no partner, so the search stops.
   /// </summary>
   private System.Collections.Generic.List<CustomFormatter.QuotedSpan> FindQuotes(string format)
   {
      
      System.Collections.Generic.List<CustomFormatter.QuotedSpan> quotes = new System.Collections.Generic.List<CustomFormatter.QuotedSpan>();
      CustomFormatter.QuotedSpan tmpQuoteInfo;
      bool done = false;
      // Ends when no further opening quote exists or an opening quote has no closing quote.
      while (!done)
      {
         if (quotes.Count > 0)
            tmpQuoteInfo = new CustomFormatter.QuotedSpan(format, quotes[quotes.Count - 1].EndIndex() + 1);
         else
            tmpQuoteInfo = new CustomFormatter.QuotedSpan(format);
         
         if (tmpQuoteInfo.StartIndex() < 0 || tmpQuoteInfo.EndIndex() < 0)
         {
            done = true;
         }
         else
            quotes.Add(tmpQuoteInfo);
      }
      
      return quotes;
   }
   
   /// <summary>
   /// Replaces every occurrence outside quotes, rescanning from index 0 after each splice. The
   /// spans in the shared list are shifted in place, so later calls on the same list see positions
   /// that match the edited text.
   /// </summary>
   private string ReplaceOutsideQuotes(string text, string pattern, string replacement, System.Collections.Generic.List<CustomFormatter.QuotedSpan> quotes)
   {
      CustomFormatter.QuotedSpan tmpQuoteInfo = null;
      while (true)
      {
         int tmpIdx = IndexOfOutsideQuotes(text, pattern, quotes, 0);
         if (tmpIdx < 0)
            return text;
         
         foreach (CustomFormatter.QuotedSpan t in quotes)
         {
            // Spans that start at or before the match stay where they are; only spans after it
            // move by the length change. Replacing "dd" with "d" moves a span at 5..8 to 4..7.
            if (t.StartIndex() <= tmpIdx)
               continue;
            
            tmpQuoteInfo = t;
            // Start and end are moved together, so a shifted span keeps its length.
            tmpQuoteInfo.SetStartIndex(tmpQuoteInfo.StartIndex() + replacement.Length - pattern.Length);
            tmpQuoteInfo.SetEndIndex(tmpQuoteInfo.EndIndex() + replacement.Length - pattern.Length);
         }
         
         // Splices the replacement over exactly pattern.Length characters at the match.
         text = text.Substring(0, tmpIdx) + replacement + text.Substring(tmpIdx + pattern.Length);
      }
   }
   
   /// <summary>
   /// A match counts as quoted when it lies strictly between a span's quotes, and the search then
   /// resumes after that match. In "'dd' dd", the match at 1 is inside span 0..3, so the search
   /// continues from 3 and returns 5.
   /// </summary>
   private int IndexOfOutsideQuotes(string text, string pattern, System.Collections.Generic.List<CustomFormatter.QuotedSpan> quotes, int start)
   {
      int tmpIdx = start;
      tmpIdx = text.IndexOf(pattern, tmpIdx);
      if (tmpIdx < 0)
         return tmpIdx;
      
      foreach (CustomFormatter.QuotedSpan t in quotes)
      {
         if ((t.StartIndex() < tmpIdx) && (t.EndIndex() > tmpIdx))
         {
            return IndexOfOutsideQuotes(text, pattern, quotes, tmpIdx + pattern.Length);
         }
      }
      
      return tmpIdx;
   }
   
   /// <summary>
   /// Returns itself only when asked for ICustomFormatter, so String.Format sends each placeholder
   /// through Format; any other type gets null.
   /// </summary>
   public object GetFormat(System.Type formatType)
   {
      if (formatType == typeof(System.ICustomFormatter))
         return this;
      
      return null;
   }
   
   /// <summary>
   /// Only these six runtime types get special handling. Any other type, including decimal or
   /// short, is turned into a string and formatted by FormatString.
   /// </summary>
   public string Format(string format, object arg, System.IFormatProvider formatProvider)
   {
      if (arg is System.DateTime)
         return FormatDate((System.DateTime)arg, format);
      
      if (arg is System.TimeSpan)
         return FormatTime((System.TimeSpan)arg, format);
      
      if (arg is int)
         return FormatNumber((int)arg, format);
      
      if (arg is long)
         return FormatNumber((long)arg, format);
      
      if (arg is double)
         return FormatNumber((double)arg, format);
      
      if (arg is float)
         return FormatNumber((float)arg, format);
      
      return FormatString(arg.ToString(), format);
   }
   
   internal sealed partial class QuotedSpan
   {
      private int endIndex;
      private readonly string text;
      private int startIndex;
      
      
      public QuotedSpan()
      {
         this.endIndex = this.startIndex = -1;
         this.text = System.String.Empty;
      }
      
      
      /// <summary>
      /// If no opening quote exists, both indexes stay -1. If there is no closing quote, the end is
      /// -1 and Text stays empty.
      /// </summary>
      public QuotedSpan(string format, int start) : this()
      {
         this.startIndex = format.IndexOf('\'', start);
         if (this.startIndex >= 0)
            this.endIndex = format.IndexOf('\'', this.startIndex + 1);
         else
            this.endIndex = this.startIndex;
         
         if ((this.startIndex >= 0) && (this.endIndex > this.startIndex))
            this.text = format.Substring(this.startIndex, this.Length());
      }
      
      
      public int StartIndex()
      {
         return this.startIndex;
      }
      
      
      public int EndIndex()
      {
         return this.endIndex;
      }
      
      
      /// <summary>
      /// Counts both quote characters, so for "x'ab'", start 1 and end 4 give length 4 and text
      /// "'ab'".
      /// </summary>
      public int Length()
      {
         return this.endIndex - this.startIndex + 1;
      }
      
      
      public string Text()
      {
         return this.text;
      }
      
      
      /// <summary>
      /// Only ReplaceOutsideQuotes changes the indexes, and Text keeps the content it captured at
      /// construction.
      /// </summary>
      public void SetStartIndex(int value)
      {
         this.startIndex = value;
      }
      
      
      public void SetEndIndex(int value)
      {
         this.endIndex = value;
      }
      
   }
   
}
