/*
 * Formats a numeric string against a picture-style format. When its owner is a NamedRecord2, it
 * also keeps an annotation whose enabled state follows that owner's access. TryFormat is the entry
 * point: TryFormatNumber validates and splits the number with SplitNumber, cuts the format's
 * segments at the first non-literal '.' or 'V', and fills integer positions right to left with
 * FormatIntegerPart. It then asks NeedsDecimalSeparator whether to write a separator and fills
 * fraction positions left to right with FormatFractionPart. Both part formatters share a
 * signHandled flag, and if no segment placed the sign, a minus is prepended at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

internal sealed class NumericFormatConverter : SvgElementFactoryBase
{
   private AnnotationElement annotation;

   internal override void ApplyAttributes(LoadContext context, XmlNode node)
   {
      // The annotation is created only for a NamedRecord2 owner; for any other owner the field
      // keeps its previous value, and attribute handling still goes on to the base class.
      var owner = GetOwner() as NamedRecord2;
      if (owner != null)
      {
         annotation = new AnnotationElement(PointF.Empty, string.Empty, SizeF.Empty, true);
         // Disabled when the owner's access is ReadOnly or NonInteractive, enabled for every other
         // access value.
         annotation.SetEnabled(owner.GetAccess() != ValueParser.FieldAccess.ReadOnly && owner.GetAccess() != ValueParser.FieldAccess.NonInteractive);
      }

      base.ApplyAttributes(context, node);
   }

   internal override ConfigNode2 CreateInstance()
   {
      return new NumericFormatConverter();
   }

   internal static string ResolveElementName()
   {
      return StringTable5.Lookup(-844308572);
   }

   internal override string GetElementName()
   {
      return ResolveElementName();
   }

   internal override string[] GetRequiredFeatures()
   {
      // Four feature names, in a fixed order, that this element depends on.
      return new string[] {
         FeatureProvider1.GetFeatureName(),
         FeatureProvider2.GetFeatureName(),
         KeyProvider2.GetFeatureName(),
         MarginSet.GetFeatureName(),
      };
   }

   /// <summary>
   /// Returns false without touching output when the number is empty, the format is null, or the
   /// format has no tail; SplitNumber rejects malformed numbers. After that, output is cleared and
   /// rebuilt.
   /// </summary>
   private bool TryFormatNumber(string number, QuotedValue format, StringBuilder output)
   {
      if (string.IsNullOrEmpty(number) || format == null || string.IsNullOrEmpty(format.GetTail()))
      {
         return false;
      }

      bool negative;
      string integerPart;
      string fractionPart;
      if (!SplitNumber(number, out negative, out integerPart, out fractionPart))
      {
         return false;
      }

      var segments = format.ParseSegments();
      // Only the first non-literal '.' or 'V' divides the format; with neither, every segment
      // belongs to the integer part and the fraction is not written at all.
      var separatorIndex = segments.FindIndex(s => !s.IsLiteral && (s.Character == '.' || s.Character == 'V'));
      var integerSegments = separatorIndex < 0 ? segments : segments.GetRange(0, separatorIndex);
      var fractionSegments = separatorIndex < 0 ? new List<QuotedValue.Segment>() : segments.GetRange(separatorIndex + 1, segments.Count - separatorIndex - 1);
      // Invariant culture fixes the group separator to ',', the decimal separator to '.' and the
      // negative sign to '-' whatever the machine's locale is.
      var culture = CultureInfo.InvariantCulture;
      var groupSeparator = culture.NumberFormat.NumberGroupSeparator;
      var decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;
      output.Length = 0;
      var signHandled = false;
      // Example with segments 9 , 9 9 9 . 9 9 and number "-1234.5": the integer pass gives
      // "1,234", a separator is needed because the fraction has digits, the fraction pass gives
      // "50", and since no sign segment ran, "-" is prepended, giving "-1,234.50".
      if (!FormatIntegerPart(integerSegments, integerPart, negative, groupSeparator, output, ref signHandled))
      {
         return false;
      }

      if (separatorIndex >= 0)
      {
         if (NeedsDecimalSeparator(segments[separatorIndex], fractionPart, fractionSegments))
         {
            output.Append(decimalSeparator);
         }

         if (!FormatFractionPart(fractionSegments, fractionPart, negative, groupSeparator, output, ref signHandled))
         {
            return false;
         }
      }

      if (!signHandled)
      {
         if (negative)
         {
            output.Insert(0, culture.NumberFormat.NegativeSign);
         }
      }

      return true;
   }

   /// <summary>
   /// A separator is written when the format uses 'V', when the number has fraction digits, or when
   /// the first fraction segment is '9' or 'Z'. For "12" with fraction segments z z none of these
   /// hold, so the result is just "12".
   /// </summary>
   private static bool NeedsDecimalSeparator(QuotedValue.Segment separator, string fractionPart, List<QuotedValue.Segment> fractionSegments)
   {
      if (separator.Character == 'V' || fractionPart.Length > 0 || fractionSegments.Count > 0 && (!fractionSegments[0].IsLiteral && (fractionSegments[0].Character == '9' || fractionSegments[0].Character == 'Z')))
      {
         return true;
      }

      return false;
   }

   /// <summary>
   /// Strips one leading '-', splits at the first '.', and fails on an empty remainder, on a second
   /// '.', or on any non-digit character. For example, "-.5" gives negative, an empty integer part
   /// that is replaced by a table string, and fraction "5".
   /// </summary>
   private static bool SplitNumber(string number, out bool negative, out string integerPart, out string fractionPart)
   {
      negative = false;
      integerPart = null;
      fractionPart = null;
      var text = number;
      if (text.Length > 0)
      {
         if (text[0] == '-')
         {
            negative = true;
            text = text.Substring(1);
         }
      }

      if (text.Length == 0)
      {
         return false;
      }

      var pointIndex = text.IndexOf('.');
      if (pointIndex < 0)
      {
         integerPart = text;
         fractionPart = string.Empty;
      }
      else
      {
         integerPart = text.Substring(0, pointIndex);
         fractionPart = text.Substring(pointIndex + 1);
         if (fractionPart.IndexOf('.') >= 0)
         {
            return false;
         }
      }

      if (integerPart.Length == 0)
      {
         integerPart = StringTable5.Lookup(-844755877);
      }

      foreach (var digit in integerPart)
      {
         if (!char.IsDigit(digit))
         {
            return false;
         }
      }

      foreach (var digit in fractionPart)
      {
         if (!char.IsDigit(digit))
         {
            return false;
         }
      }

      return true;
   }

   /// <summary>
   /// Walks the segments from right to left, consuming digits from the rightmost one, and collects
   /// the pieces in reverse order. It fails when digits are left over: "12345" against 9 9 9 leaves
   /// digitIndex at 1, so the whole format attempt fails.
   /// </summary>
   private static bool FormatIntegerPart(List<QuotedValue.Segment> segments, string integerPart, bool negative, string groupSeparator, StringBuilder output, ref bool signHandled)
   {
      // Leading zeros are dropped so that 'z' and 'Z' positions can blank them; an all-zero part
      // becomes a single table string and is flagged isZero.
      var digits = integerPart.TrimStart('0');
      var isZero = digits.Length == 0;
      if (isZero)
      {
         digits = StringTable5.Lookup(-844755877);
      }

      var digitIndex = digits.Length - 1;
      var index = segments.Count - 1;
      var parts = new List<string>(segments.Count);
      while (index >= 0)
      {
         var segment = segments[index];
         if (segment.IsLiteral)
         {
            parts.Add(segment.Text);
            index--;
            continue;
         }

         switch (segment.Character)
         {
            case '9':
               // Once the digits run out, '9' keeps filling its position with a table string,
               // while 'z' writes nothing.
               parts.Add(digitIndex >= 0 ? digits.Substring(digitIndex, 1) : StringTable5.Lookup(-844755877));
               digitIndex--;
               break;
            case ',':
               // A group separator is written only while digits remain to its left, so no
               // separator appears ahead of the leading digit.
               if (digitIndex >= 0)
               {
                  parts.Add(groupSeparator);
               }

               break;
            case '(':
               parts.Add(negative ? StringTable5.Lookup(-844758401) : StringTable5.Lookup(-844756260));
               signHandled = true;
               break;
            case ')':
               parts.Add(negative ? StringTable5.Lookup(-844758521) : StringTable5.Lookup(-844756260));
               break;
            case '$':
               parts.Add(StringTable5.Lookup(-844751169));
               break;
            case '%':
               parts.Add(StringTable5.Lookup(-844751658));
               break;
            case 'E':
               parts.Add(StringTable5.Lookup(-844422220));
               break;
            case 'R':
               // Because the walk runs backwards, the 'R' of a C R pair is met first; the 'C' is
               // consumed here through the extra index decrement, and the pair writes one combined
               // marker.
               if (index - 1 >= 0 && !segments[index - 1].IsLiteral && segments[index - 1].Character == 'C')
               {
                  parts.Add(negative ? StringTable5.Lookup(-844202026) : StringTable5.Lookup(-844715257));
                  signHandled = true;
                  index--;
                  break;
               }

               parts.Add(StringTable5.Lookup(-844714477));
               break;
            case 'B':
               if (index - 1 >= 0 && !segments[index - 1].IsLiteral && segments[index - 1].Character == 'D')
               {
                  parts.Add(negative ? StringTable5.Lookup(-844160664) : StringTable5.Lookup(-844715257));
                  signHandled = true;
                  index--;
                  break;
               }

               parts.Add(StringTable5.Lookup(-844735383));
               break;
            case 'z':
               if (digitIndex >= 0 && !isZero)
               {
                  parts.Add(digits.Substring(digitIndex, 1));
               }

               digitIndex--;
               break;
            case 'Z':
               parts.Add(digitIndex >= 0 ? (isZero ? StringTable5.Lookup(-844756260) : digits.Substring(digitIndex, 1)) : StringTable5.Lookup(-844756260));
               digitIndex--;
               break;
            case 's':
               if (!negative)
               {
                  break;
               }

               parts.Add(StringTable5.Lookup(-844748075));
               signHandled = true;
               break;
            case 'S':
               if (negative)
               {
                  parts.Add(StringTable5.Lookup(-844748075));
                  signHandled = true;
               }
               else
               {
                  parts.Add(StringTable5.Lookup(-844756260));
               }

               break;
            case 'r':
               // The lowercase pair writes its marker only for negative numbers but marks the sign
               // as handled in both cases, so a positive number gets no sign at all.
               if (index - 1 >= 0 && !segments[index - 1].IsLiteral && segments[index - 1].Character == 'c')
               {
                  if (negative)
                  {
                     parts.Add(StringTable5.Lookup(-844202026));
                  }

                  signHandled = true;
                  index--;
                  break;
               }

               parts.Add(StringTable5.Lookup(-844728657));
               break;
            case 'b':
               if (index - 1 >= 0 && !segments[index - 1].IsLiteral && segments[index - 1].Character == 'd')
               {
                  if (negative)
                  {
                     parts.Add(StringTable5.Lookup(-844160671));
                  }

                  signHandled = true;
                  index--;
                  break;
               }

               parts.Add(StringTable5.Lookup(-844752831));
               break;
            default:
               parts.Add(segment.Character.ToString());
               break;
         }

         index--;
      }

      // Pieces were collected right to left, so they are reversed before being appended.
      parts.Reverse();
      foreach (var part in parts)
      {
         output.Append(part);
      }

      // Success means every significant digit found a position; a zero value always succeeds.
      return isZero || digitIndex < 0;
   }

   /// <summary>
   /// Fills positions from the left. Fraction digits beyond the last position are dropped without
   /// rounding, and this method always returns true.
   /// </summary>
   private static bool FormatFractionPart(List<QuotedValue.Segment> segments, string fractionPart, bool negative, string groupSeparator, StringBuilder output, ref bool signHandled)
   {
      var index = 0;
      var digitIndex = 0;
      var digitCount = fractionPart.Length;
      while (index < segments.Count)
      {
         var segment = segments[index];
         if (segment.IsLiteral)
         {
            output.Append(segment.Text);
            index++;
            continue;
         }

         switch (segment.Character)
         {
            case 'z':
               if (digitIndex < digitCount)
               {
                  output.Append(fractionPart[digitIndex]);
                  digitIndex++;
               }

               break;
            case '9':
            case 'Z':
               // '9' and 'Z' pad with '0' after the digits run out; 'z' above writes only real
               // digits.
               output.Append(digitIndex < digitCount ? fractionPart[digitIndex] : '0');
               digitIndex++;
               break;
            case ',':
               // Unlike the integer pass, a separator is written here even when no digits follow.
               output.Append(groupSeparator);
               break;
            case '(':
               output.Append(negative ? '(' : ' ');
               break;
            case ')':
               output.Append(negative ? ')' : ' ');
               break;
            case '$':
               output.Append('$');
               break;
            case '%':
               output.Append('%');
               break;
            case 'E':
               output.Append(StringTable5.Lookup(-844422220));
               break;
            case '8':
               // A run of consecutive '8' segments counts as one position that takes every
               // remaining fraction digit. The loop resumes with continue, because index already
               // points past the run.
               while (index < segments.Count && !segments[index].IsLiteral && segments[index].Character == '8')
               {
                  index++;
               }

               while (digitIndex < digitCount)
               {
                  output.Append(fractionPart[digitIndex]);
                  digitIndex++;
               }

               continue;
            case 'C':
               // A C R pair written in order writes one marker and skips both segments; a lone 'C'
               // is copied as it stands.
               if (index + 1 < segments.Count && !segments[index + 1].IsLiteral && segments[index + 1].Character == 'R')
               {
                  output.Append(negative ? StringTable5.Lookup(-844202026) : StringTable5.Lookup(-844715257));
                  signHandled = true;
                  index += 2;
                  continue;
               }

               output.Append('C');
               break;
            case 'D':
               if (index + 1 < segments.Count && !segments[index + 1].IsLiteral && segments[index + 1].Character == 'B')
               {
                  output.Append(negative ? StringTable5.Lookup(-844160664) : StringTable5.Lookup(-844715257));
                  signHandled = true;
                  index += 2;
                  continue;
               }

               output.Append('D');
               break;
            case 'S':
               if (negative)
               {
                  output.Append('-');
                  signHandled = true;
               }
               else
               {
                  output.Append(' ');
               }

               break;
            case 's':
               if (!negative)
               {
                  break;
               }

               output.Append('-');
               signHandled = true;
               break;
            case 'c':
               if (index + 1 < segments.Count && !segments[index + 1].IsLiteral && segments[index + 1].Character == 'r')
               {
                  if (negative)
                  {
                     output.Append(StringTable5.Lookup(-844202026));
                  }

                  signHandled = true;
                  index += 2;
                  continue;
               }

               output.Append('c');
               break;
            case 'd':
               if (index + 1 < segments.Count && !segments[index + 1].IsLiteral && segments[index + 1].Character == 'b')
               {
                  if (negative)
                  {
                     output.Append(StringTable5.Lookup(-844160671));
                  }

                  signHandled = true;
                  index += 2;
                  continue;
               }

               output.Append('d');
               break;
            default:
               output.Append(segment.Character);
               break;
         }

         index++;
      }

      return true;
   }

   /// <summary>
   /// Keeps tokens that match a table string case-insensitively and whose head is empty or a
   /// keyword, together with tokens that have no text; returns the first, or null when none match.
   /// </summary>
   protected override QuotedValue FindFirstNumber(TokenSequence tokens)
   {
      var found = tokens.FindAll(t => (t.MatchesIgnoreCase(StringTable5.Lookup(-844727039)) && (string.IsNullOrEmpty(t.GetHead()) || IsKeyword(t.GetHead()))) || !t.HasText());
      return found == null || found.Count <= 0 ? null : found[0];
   }

   protected override bool TryFormat(string number, QuotedValue format, out string result)
   {
      var builder = new StringBuilder();
      if (this.TryFormatNumber(number, format, builder))
      {
         result = builder.ToString();
         return true;
      }

      // On failure the caller still gets the unformatted number back, alongside false.
      result = number;
      return false;
   }

   /// <summary>
   /// An empty or null value is never a keyword; otherwise it matches one exact word or one of two
   /// prefixes, ignoring case.
   /// </summary>
   private static bool IsKeyword(string value)
   {
      if (string.IsNullOrEmpty(value))
      {
         return false;
      }

      if (value.Equals(StringTable5.Lookup(-844710216), StringComparison.OrdinalIgnoreCase) || value.StartsWith(StringTable5.Lookup(-844422214), StringComparison.OrdinalIgnoreCase))
      {
         return true;
      }

      return value.StartsWith(StringTable5.Lookup(-844420032), StringComparison.OrdinalIgnoreCase);
   }
}
