/*
 * Models a piece of formatted output: text kept apart from packed placeholder characters that are
 * laid into it at render time, plus an options word holding a pattern type and a color. The
 * factory methods pick a subclass by content: an empty fragment, plain text from a string or a
 * char array, a masked character, or text with one, two or many placeholders, keeping only one
 * repeated placeholder. Fragments are joined through Append and Insert, which call each other
 * across the two operands so that a side holding placeholders builds the result and moves the
 * other side's placeholder positions past any text placed in front.
 * GetFormattedCharSequenceWithPlaceHolder expands the placeholders for a given repeat count, and
 * UpdatePlaceHolders rewrites the slots of such an expanded sequence using the same layout.
 */
using System;
using System.Text;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
 /// <summary>
 /// Base class, also used directly as the empty fragment. It has no text and no placeholders, and
 /// its only state is m_Options: pattern type in bits 0-2, a 24-bit RGB color in bits 3-26 and a
 /// has-color flag in bit 31.
 /// </summary>
 internal class FormattedInfo
 {
     /// <summary>
     /// One shared zero-length array is returned wherever a fragment has no characters, so empty
     /// results need no allocation. The factories also put it in place of null or empty input
     /// arrays.
     /// </summary>
     private static readonly char[] EMPTYVALUE = new char[0];
     /// <summary>
     /// Bit 31 of m_Options. The caller sets it in colorOption, and HasColor tests it.
     /// </summary>
     private const int MASK_HASCOLOR = unchecked((int)0x80000000);
     /// <summary>
     /// Packed options word. Subclasses pass it on unchanged when only the text changes, and
     /// rebuild it with UpdateNumberPatternType when the pattern type changes.
     /// </summary>
     protected readonly int m_Options;

     /// <summary>
     /// A masked fragment reports one repeated placeholder carrying the mask character, and it
     /// ignores every later Append or Insert.
     /// </summary>
     public static FormattedInfo CreateMaskedInstance(NumberPatternType t, int colorOption, char mask)
     {
         return new FormattedInfoMasked(t, colorOption, mask);
     }

     /// <summary>
     /// Keeps only the pattern type and the color: no text, no placeholders.
     /// </summary>
     public static FormattedInfo CreateEmptyInstance(NumberPatternType t, int colorOption)
     {
         return new FormattedInfo(t, colorOption);
     }

     /// <summary>
     /// A null or zero-length array gives the empty base instance, so no FormattedInfoChars is
     /// built without characters. A non-empty array is stored as given, not copied.
     /// </summary>
     public static FormattedInfo CreateInstance(NumberPatternType t, int colorOption, char[] cs)
     {
         if (cs == null || cs.Length < 1)
         {
             return new FormattedInfo(t, colorOption);
         }
         else
         {
             return new FormattedInfoChars(t, colorOption, cs);
         }
     }

     /// <summary>
     /// Makes the same choice as the char-array overload, but keeps the string itself in a
     /// FormattedInfoString.
     /// </summary>
     public static FormattedInfo CreateInstance(NumberPatternType t, int colorOption, string v)
     {
         if (v == null || v.Length < 1)
         {
             return new FormattedInfo(t, colorOption);
         }
         else
         {
             return new FormattedInfoString(t, colorOption, v);
         }
     }

     /// <summary>
     /// Builds a one-placeholder fragment even when there is no text. Null or empty cs becomes
     /// EMPTYVALUE, so m_Value is not null. placeholder is a packed value as made by
     /// BuildPlaceHolder.
     /// </summary>
     public static FormattedInfo CreateInstance(NumberPatternType t, int colorOption, char[] cs, int placeholder)
     {
         return new FormattedInfoOnePlaceHolder(t, colorOption, (cs == null||cs.Length <1)? EMPTYVALUE : cs, placeholder);
     }

     /// <summary>
     /// Chooses the placeholder subclass by count and keeps at most one repeated placeholder per
     /// result. Each entry is packed with the character in bits 16-31, the repeated flag in bit 15
     /// and the position in bits 0-14.
     /// </summary>
     public static FormattedInfo CreateInstance(NumberPatternType t, int colorOption, char[] cs, int[] placeholders)
     {
         if (placeholders == null)
         {
             // With no placeholders this falls back to the plain-text overload, which may return
             // the empty base instance.
             return CreateInstance(t, colorOption, cs);
         }
         else if (placeholders.Length == 1)
         {
             // A single entry is used as it is, repeated or not.
             return new FormattedInfoOnePlaceHolder(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, placeholders[0]);
         }
         else if (placeholders.Length == 2)
         {
             // When both entries are repeated, only the second is kept, so the result has one
             // placeholder.
             if (IsRepeated(placeholders[0]) && IsRepeated(placeholders[1]))
             {
                 return new FormattedInfoOnePlaceHolder(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, placeholders[1]);
             }
             else
             {
                 // At most one of the two entries is repeated here, so both are kept in order.
                 return new FormattedInfoTwoPlaceHolders(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, placeholders[0], placeholders[1]);
             }
         }
         else
         {
             // With three or more entries, the repeated ones are counted to decide whether any
             // must be dropped.
             int repeatedPHs = 0;
             foreach (int k in placeholders)
             {
                 if (IsRepeated(k))
                 {
                     repeatedPHs++;
                 }
             }

             // When every entry is repeated, only the last is kept, as in the two-entry case.
             if (placeholders.Length == repeatedPHs)
             {
                 return new FormattedInfoOnePlaceHolder(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, placeholders[placeholders.Length - 1]);
             }
             else if (repeatedPHs < 2)
             {
                 // With no repeated entry or a single one, the caller's array is stored without
                 // copying.
                 return new FormattedInfoMultiPlaceHolders(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, placeholders);
             }
             else
             {
                 // With two or more repeated entries, the result keeps every non-repeated entry
                 // plus one repeated slot. Example: [A, R1, B, R2] with R1 and R2 repeated gives
                 // length 4 - 2 + 1 = 3.
                 int[] phvs = new int[placeholders.Length - repeatedPHs + 1];
                 int pos = phvs.Length - 1;
                 bool hasRepeated = false;
                 // The loop walks from the end, so the first repeated entry it meets is the last
                 // one in order. That entry is kept and earlier repeated ones are skipped, while
                 // pos fills phvs from the back. For [A, R1, B, R2] this yields [A, B, R2].
                 for (int i = placeholders.Length - 1; i > -1; i--)
                 {
                     if (IsRepeated(placeholders[i]))
                     {
                         if (hasRepeated)
                         {
                             continue;
                         }
                         else
                         {
                             hasRepeated = true;
                         }
                     }
                     phvs[pos--] = placeholders[i];
                 }
                 // If only one non-repeated entry survives next to the repeated one, the
                 // two-placeholder class is used instead of the general one.
                 if (phvs.Length == 2)
                 {
                     return new FormattedInfoTwoPlaceHolders(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, phvs[0], phvs[1]);
                 }
                 else
                 {
                     return new FormattedInfoMultiPlaceHolders(t, colorOption, (cs == null || cs.Length < 1) ? EMPTYVALUE : cs, phvs);
                 }
             }
         }
     }

     /// <summary>
     /// Subclasses use this constructor when they carry an already packed options word over from
     /// another fragment.
     /// </summary>
     protected FormattedInfo(int options)
     {
         m_Options = options;
     }

     /// <summary>
     /// The pattern type is ORed into the low three bits, so colorOption must leave those bits
     /// clear for NumberPatternType to read t back.
     /// </summary>
     protected FormattedInfo(NumberPatternType t, int colorOption)
     {
         m_Options = colorOption | (int)t;
     }

     public NumberPatternType NumberPatternType
     {
         // Reads the low three bits of m_Options, so the raw value lies between 0 and 7.
         get { return (NumberPatternType)(m_Options & 0x07); }
     }

     public bool HasColor
     {
         // Reads only bit 31. Color returns a value whether or not this flag is set.
         get { return ((MASK_HASCOLOR & m_Options) != 0); }
     }

     public System.Drawing.Color Color
     {
         // Bits 3-26, shifted down, give a 24-bit RGB value, and alpha is forced to 255. Example:
         // m_Options 0x8091A2B0 masks to 0x0091A2B0, shifts to 0x123456 and gives ARGB 0xFF123456.
         get { return System.Drawing.Color.FromArgb(unchecked((int)0xFF000000) | ((m_Options & 0x07FFFFF8) >> 3)); }
     }


     /// <summary>
     /// True only for the base class. All four direct subclasses override it to false, including a
     /// one-placeholder fragment that has no text.
     /// </summary>
     public virtual bool Empty
     {
         get { return true; }
     }

     /// <summary>
     /// Only the masked fragment overrides this to false.
     /// </summary>
     public virtual bool Displayable
     {
         get { return true; }
     }

     public virtual int ValueLength
     {
         // The base fragment has no text, so its length is 0. Append and Insert test this together
         // with PlaceHolderCount to recognise an empty operand.
         get { return 0; }
     }

     public virtual char[] Value
     {
         get { return EMPTYVALUE; }
     }

     public virtual string StringValue
     {
         get { return ""; }

     }


     /// <summary>
     /// Without placeholders the result is just StringValue. Otherwise the subclass lays the
     /// placeholders into the text for repeatCount and useSpace, and an empty expansion becomes "".
     /// A masked fragment has one placeholder but does not override the expansion, so it yields ""
     /// here.
     /// </summary>
     public string GetFormattedStringWithPlaceHolder(int repeatCount, bool useSpace)
     {
         if (PlaceHolderCount < 1)
         {
             return StringValue;
         }
         char[] cs = GetFormattedCharSequenceWithPlaceHolder(repeatCount, useSpace);
         if (cs.Length < 1)
         {
             return "";
         }
         else
         {
             return new string(cs);
         }
     }

     /// <summary>
     /// The base and masked fragments expand to nothing. Text-only subclasses return their
     /// characters, and placeholder subclasses interleave text and placeholder characters.
     /// </summary>
     public virtual char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
     {
         return EMPTYVALUE;
     }


     /// <summary>
     /// Returns -1 when there is no repeated placeholder. Subclasses decide which index to report
     /// when several exist.
     /// </summary>
     public virtual int RepeatedPlaceHolderIndex
     {
         get { return -1; }
     }

     public virtual int PlaceHolderCount
     {
         // Join logic reads this to choose between text-only joins and placeholder merges.
         get { return 0; }
     }

     public virtual bool GetPlaceHolderRepeated(int index)
     {
         return false;
     }

     /// <summary>
     /// The base value 0 is also what a masked fragment reports, because it does not override this.
     /// </summary>
     public virtual int GetPlaceHolderPosition(int index)
     {
         return 0;
     }

     public virtual char GetPlaceHolderChar(int index)
     {
         return (char)0;
     }


     /// <summary>
     /// Writes this fragment's text into dest at offset, and dest must have room for ValueLength
     /// characters. The base fragment has no text, so nothing is written.
     /// </summary>
     protected virtual void CopyValueTo(char[] dest, int offset)
     {
         // nop
     }

     /// <summary>
     /// Overwrites placeholder slots, with the placeholder character or a space, in a sequence
     /// already laid out by GetFormattedCharSequenceWithPlaceHolder with the same repeatCount.
     /// False means nothing was written.
     /// </summary>
     internal virtual bool UpdatePlaceHolders(char[] formattedCharSequence, int repeatCount, bool useSpace)
     {
         return false;
     }

     internal virtual void AppendValueTo(StringBuilder sb)
     {
     }

     internal virtual void AppendValueTo(StringBuilder sb, int startIndex, int count)
     {
     }

     /// <summary>
     /// The base fragment has no text, so the result is the given string with these options.
     /// </summary>
     internal virtual FormattedInfo AppendValue(string appended)
     {
         return new FormattedInfoString(appended, this.m_Options);
     }

     internal virtual FormattedInfo InsertValue(string inserted)
     {
         // Putting text in front of no text gives the same result as appending it.
         return new FormattedInfoString(inserted, this.m_Options);
     }

     /// <summary>
     /// Joins appended after this fragment, and the result takes pattern type t. If appended
     /// already has type t, it replaces this fragment entirely. An empty appended only retypes this
     /// fragment. Otherwise appended.Insert(this, t) builds the result, so the fragment that knows
     /// its own layout does the work.
     /// </summary>
     internal virtual FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
     {
         if(appended.NumberPatternType == t)
         {
             return appended;
         }

         if(appended.ValueLength == 0 && appended.PlaceHolderCount == 0)
         {
             // Returns this fragment when the type already matches; otherwise a new base instance
             // with the new type and the same color bits.
             return NumberPatternType == t ? (this) : new FormattedInfo(UpdateNumberPatternType(m_Options, t));
         }
         return appended.Insert(this, t);
     }

     /// <summary>
     /// Mirror of Append: inserted goes in front, and when it carries content the work is handed to
     /// inserted.Append(this, t).
     /// </summary>
     internal virtual FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
     {
         if(inserted.NumberPatternType == t)
         {
             return inserted;
         }

         if (inserted.ValueLength == 0 && inserted.PlaceHolderCount == 0)
         {
             return NumberPatternType == t ? (this) : new FormattedInfo(UpdateNumberPatternType(m_Options, t));
         }
         return inserted.Append(this, t);
     }


     /// <summary>
     /// Clears the low three bits and ORs in t, keeping the color and flag bits. Example:
     /// 0x80000045 with t = 2 gives 0x80000042.
     /// </summary>
     internal static int UpdateNumberPatternType(int options, NumberPatternType t)
     {
         return ((options & unchecked((int)0xFFFFFFF8)) | (int)t);
     }

     /// <summary>
     /// Bit 15 of a packed placeholder marks one that expands to repeatCount copies instead of a
     /// single character.
     /// </summary>
     internal static bool IsRepeated(int phv)
     {
         return ((phv & 0x8000) != 0);
     }

     /// <summary>
     /// The placeholder character sits in bits 16-31.
     /// </summary>
     internal static char GetChar(int phv)
     {
         return (char)((phv >> 16) & 0xFFFF);
     }

     /// <summary>
     /// The position is an index into the fragment's text without any placeholder characters. The
     /// placeholder goes before the character at that index, and a position equal to the text
     /// length puts it at the end.
     /// </summary>
     internal static int GetPosition(int phv)
     {
         return (phv & 0x7FFF);
     }

     /// <summary>
     /// Adds offset to the whole packed value. This moves only the position field while the new
     /// position stays at or below 0x7FFF, leaving the flag and the character intact. It is used
     /// when text is placed in front of a placeholder.
     /// </summary>
     internal static int ShiftPosition(int phv, int offset)
     {
         return (phv + offset);
     }

     /// <summary>
     /// Keeps the character and the repeated flag (bits 15-31) and replaces the position. pos must
     /// fit in 15 bits.
     /// </summary>
     internal static int UpdatePlaceHolderPosition(int phv, int pos)
     {
         return (phv & unchecked((int)0xFFFF8000)) | pos;
     }

     /// <summary>
     /// Keeps the flag and the position and replaces the character.
     /// </summary>
     internal static int UpdatePlaceHolderChar(int phv, char c)
     {
         return (phv & 0xFFFF) | (c << 16);
     }


     /// <summary>
     /// Packs a placeholder, and pos must fit in 15 bits because it is ORed in. Example: repeated
     /// true, pos 3 and c '*' (0x2A) give 0x002A8003.
     /// </summary>
     internal static int BuildPlaceHolder(bool repeated, int pos, char c)
     {
         int rtn = (c << 16);
         if (repeated) rtn |= 0x8000;
         rtn |= pos;
         return rtn;
     }

     /// <summary>
     /// Returns a new array holding value and then appended's text. appended writes its own
     /// characters through CopyValueTo, so any subclass can be the source.
     /// </summary>
     internal static char[] BuildAppendValue(char[] value, FormattedInfo appended)
     {
         char[] rtn = new char[value.Length + appended.ValueLength];
         Array.Copy(value, 0, rtn, 0, value.Length);
         appended.CopyValueTo(rtn, value.Length);
         return rtn;
     }


     /// <summary>
     /// Text-only fragment backed by a string. It has no placeholders, and when it is joined with
     /// other non-empty text it becomes a FormattedInfoChars.
     /// </summary>
     private class FormattedInfoString : FormattedInfo
     {
         private readonly string m_Value;

         internal FormattedInfoString(string v, int options)
             : base(options)
         {
             m_Value = v;
         }

         internal FormattedInfoString(NumberPatternType t, int colorOption, string v)
             : base(t, colorOption)
         {
             m_Value = v;
         }

         public override bool Empty
         {
             get { return false; }
         }

         public override int ValueLength
         {
             get { return m_Value.Length; }
         }

         public override char[] Value
         {
             // Builds a fresh array from the string on each call.
             get { return m_Value.ToCharArray(); }
         }

         public override string StringValue
         {
             get { return m_Value; }
         }

         public override char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
         {
             return m_Value.ToCharArray();
         }


         protected override void CopyValueTo(char[] dest, int offset)
         {
             // Copies the whole string into dest starting at offset. dest must have m_Value.Length
             // free slots from there.
             m_Value.CopyTo(0, dest, offset, m_Value.Length);
         }


         internal override void AppendValueTo(StringBuilder sb)
         {
             sb.Append(m_Value);
         }

         internal override void AppendValueTo(StringBuilder sb, int startIndex, int count)
         {
             sb.Append(m_Value, startIndex, count);
         }

         /// <summary>
         /// Concatenates the strings and keeps the options, including the pattern type.
         /// </summary>
         internal override FormattedInfo AppendValue(string appended)
         {
             return new FormattedInfoString(m_Value + appended, m_Options);
         }

         internal override FormattedInfo InsertValue(string inserted)
         {
             // The inserted text goes first and the options are unchanged.
             return new FormattedInfoString(inserted + m_Value, m_Options);
         }

         /// <summary>
         /// A placeholder fragment after this text is handled by its own Insert, which moves its
         /// positions past this text. Appended text is copied through CopyValueTo.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             if (appended.PlaceHolderCount > 0)
             {
                 return appended.Insert(this, t);
             }
             else if (appended.ValueLength == 0)
             {
                 // With nothing to add, this is reused when the type matches; otherwise a copy is
                 // made with the new type.
                 return NumberPatternType == t ? (this) : (new FormattedInfoString(m_Value, UpdateNumberPatternType(m_Options, t)));
             }
             // Both sides are plain text, so they are concatenated into a char array. Example:
             // "ab" followed by "cd" gives a FormattedInfoChars holding abcd.
             char[] v = new char[m_Value.Length + appended.ValueLength];
             m_Value.CopyTo(0, v, 0, m_Value.Length);
             appended.CopyValueTo(v, m_Value.Length);

             return new FormattedInfoChars(v, NumberPatternType == t ? m_Options : (UpdateNumberPatternType(m_Options, t)));
         }

         /// <summary>
         /// Mirror of Append: a placeholder fragment takes over through its Append, and otherwise
         /// inserted's characters are written before this string.
         /// </summary>
         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             if (inserted.PlaceHolderCount > 0)
             {
                 return inserted.Append(this, t);
             }
             else if (inserted.ValueLength == 0)
             {
                 return NumberPatternType == t ? (this) : (new FormattedInfoString(m_Value, UpdateNumberPatternType(m_Options, t)));
             }
             char[] v = new char[m_Value.Length + inserted.ValueLength];
             inserted.CopyValueTo(v, 0);
             m_Value.CopyTo(0, v, inserted.ValueLength, m_Value.Length);

             return new FormattedInfoChars(v, this.NumberPatternType == t ? m_Options : (UpdateNumberPatternType(m_Options, t)));
         }
     }

     /// <summary>
     /// Text-only fragment backed by a char array, which it keeps as given rather than copying.
     /// </summary>
     private class FormattedInfoChars : FormattedInfo
     {
         private readonly char[] m_Value;

         internal FormattedInfoChars(char[] cs, int options)
             : base(options)
         {
             this.m_Value = cs;
         }

         internal FormattedInfoChars(NumberPatternType t, int colorOption, char[] cs)
             : base(t, colorOption)
         {
             this.m_Value = cs;
         }

         public override bool Empty
         {
             get { return false; }
         }

         public override int ValueLength
         {
             get { return m_Value.Length; }
         }

         public override char[] Value
         {
             // Returns the stored array itself, so the caller and this fragment share it.
             get { return m_Value; }
         }

         public override string StringValue
         {
             get { return new string(m_Value); }
         }

         public override char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
         {
             // With no placeholders to lay in, the stored array serves as the expansion.
             return m_Value;
         }


         protected override void CopyValueTo(char[] dest, int offset)
         {
             Array.Copy(m_Value, 0, dest, offset, m_Value.Length);
         }

         internal override void AppendValueTo(StringBuilder sb)
         {
             sb.Append(m_Value);
         }

         internal override void AppendValueTo(StringBuilder sb, int startIndex, int count)
         {
             sb.Append(m_Value, startIndex, count);
         }

         /// <summary>
         /// Builds a new array holding the current characters and then the string.
         /// </summary>
         internal override FormattedInfo AppendValue(string appended)
         {
             char[] newChars = new char[m_Value.Length + appended.Length];
             Array.Copy(m_Value, 0, newChars, 0, m_Value.Length);
             appended.CopyTo(0, newChars, m_Value.Length, appended.Length);
             return new FormattedInfoChars(newChars, m_Options);
         }

         internal override FormattedInfo InsertValue(string inserted)
         {
             char[] newChars = new char[m_Value.Length + inserted.Length];
             inserted.CopyTo(0, newChars, 0, inserted.Length);
             Array.Copy(m_Value, 0, newChars, inserted.Length, m_Value.Length);
             return new FormattedInfoChars(newChars, m_Options);
         }

         /// <summary>
         /// Follows the same rules as FormattedInfoString.Append. Placeholder fragments take over
         /// through Insert, empty ones only retype, and plain text is concatenated into a new
         /// array.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             if (appended.PlaceHolderCount > 0)
             {
                 return appended.Insert(this, t);
             }
             else if (appended.ValueLength == 0)
             {
                 return NumberPatternType == t ? this : (new FormattedInfoChars(m_Value, UpdateNumberPatternType(m_Options, t)));
             }
             char[] v = new char[m_Value.Length + appended.ValueLength];
             Array.Copy(m_Value, 0, v, 0, m_Value.Length);
             appended.CopyValueTo(v, m_Value.Length);

             return new FormattedInfoChars(v, NumberPatternType == t ? m_Options : (UpdateNumberPatternType(m_Options, t)));
         }

         /// <summary>
         /// Mirror of Append, with inserted's characters written first through its CopyValueTo.
         /// </summary>
         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             if (inserted.PlaceHolderCount > 0)
             {
                 return inserted.Append(this, t);
             }
             else if (inserted.ValueLength == 0)
             {
                 return NumberPatternType == t ? this : (new FormattedInfoChars(m_Value, UpdateNumberPatternType(m_Options, t)));
             }
             char[] v = new char[m_Value.Length + inserted.ValueLength];
             inserted.CopyValueTo(v, 0);
             Array.Copy(m_Value, 0, v, inserted.ValueLength, m_Value.Length);

             return new FormattedInfoChars(v, this.NumberPatternType == t ? m_Options : (UpdateNumberPatternType(m_Options, t)));
         }
     }

     /// <summary>
     /// Fragment standing for a single mask character. It reports one repeated placeholder whose
     /// character is the mask, is not displayable, and returns itself from every join, so anything
     /// appended to it or inserted into it is discarded.
     /// </summary>
     private class FormattedInfoMasked : FormattedInfo
     {
         private readonly char m_Mask;

         internal FormattedInfoMasked(NumberPatternType t, int colorOption, char mask)
             : base(t, colorOption)
         {
             m_Mask = mask;
         }

         public override bool Empty
         {
             get { return false; }
         }

         public override bool Displayable
         {
             get { return false; }
         }

         public override int ValueLength
         {
             // The mask counts as one character of text, so joins that test ValueLength treat it
             // as non-empty.
             get { return (1); }
         }

         public override char[] Value
         {
             get { return new char[] { m_Mask }; }
         }

         public override string StringValue
         {
             get { return m_Mask == '#' ? "#" : m_Mask.ToString(); }
         }

         public override int RepeatedPlaceHolderIndex
         {
             get { return 0; }
         }

         public override int PlaceHolderCount
         {
             get { return 1; }
         }

         public override bool GetPlaceHolderRepeated(int index)
         {
             // The index is not checked, because the single placeholder is reported for any index.
             return true;
         }

         public override char GetPlaceHolderChar(int index)
         {
             return m_Mask;
         }

         internal override void AppendValueTo(StringBuilder sb)
         {
             sb.Append(m_Mask);
         }

         /// <summary>
         /// startIndex is not used, and the mask is written count times.
         /// </summary>
         internal override void AppendValueTo(StringBuilder sb, int startIndex, int count)
         {
             sb.Append(m_Mask, count);
         }

         internal override FormattedInfo AppendValue(string appended)
         {
             // Not allowed 
             return this;
         }

         internal override FormattedInfo InsertValue(string inserted)
         {
             // Not allowed
             return this;
         }

         /// <summary>
         /// Returning itself means that when a text or placeholder fragment hands a join to this
         /// fragment through Insert or Append, the mask is the result and the other side is
         /// dropped.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             // Not allowed
             return this;
         }

         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             // Not allowed
             return this;
         }
     }

     /// <summary>
     /// Shared base for fragments that keep their text (m_Value, without placeholder characters)
     /// apart from packed placeholder values, whose positions index into that text.
     /// </summary>
     private abstract class FormattedInfoPlaceHolder : FormattedInfo
     {
         /// <summary>
         /// Not null when built through the factories, which substitute EMPTYVALUE, but it may have
         /// zero length.
         /// </summary>
         protected readonly char[] m_Value;

         protected FormattedInfoPlaceHolder(char[] value, int options)
             : base(options)
         {
             m_Value = value;
         }

         protected FormattedInfoPlaceHolder(NumberPatternType t, int colorOption, char[] value)
             : base(t, colorOption)
         {
             m_Value = value;
         }

         internal override void AppendValueTo(StringBuilder sb)
         {
             if (m_Value.Length != 0)
             {
                 sb.Append(m_Value);
             }
         }

         /// <summary>
         /// A count of zero or less appends nothing and does not touch the array.
         /// </summary>
         internal override void AppendValueTo(StringBuilder sb, int startIndex, int count)
         {
             if (count > 0)
             {
                 sb.Append(m_Value, startIndex, count);
             }
         }

         /// <summary>
         /// Returns the packed placeholder at index as stored, for decoding and for copying into
         /// merged results.
         /// </summary>
         internal abstract int GetPlaceHolderValue(int index);

         /// <summary>
         /// Copies every packed placeholder into dest starting at offset, so dest needs
         /// PlaceHolderCount free slots.
         /// </summary>
         internal abstract void CopyPlaceHolderTo(int[] dest, int offset);

         /// <summary>
         /// Copies count placeholders starting at srcOffset. Subclasses throw
         /// IndexOutOfRangeException for ranges they do not hold.
         /// </summary>
         internal abstract void CopyPlaceHolderTo(int srcOffset, int[] dest, int destOffset, int count);

         /// <summary>
         /// Builds the two-placeholder result of this text followed by appended's. phv1 belongs to
         /// this fragment and keeps its position. phv2 comes from appended, so its position moves
         /// past this text. Example: with this text "ab", a phv2 at position 1 of appended ends up
         /// at position 3. The options are rebuilt with t in every branch.
         /// </summary>
         protected FormattedInfoTwoPlaceHolders BuildAppendTwo(int phv1, int phv2, FormattedInfo appended, NumberPatternType t)
         {
             if (appended.ValueLength == 0)
             {
                 return new FormattedInfoTwoPlaceHolders(m_Value, phv1,
                     ShiftPosition(phv2, m_Value.Length), UpdateNumberPatternType(m_Options, t));
             }
             else if (m_Value.Length < 1)
             {
                 // This fragment has no text, so the shift would add zero and appended's text is
                 // the whole value.
                 return new FormattedInfoTwoPlaceHolders(appended.Value,
                     phv1, phv2, UpdateNumberPatternType(m_Options, t));
             }
             else
             {
                 // Joins both texts and moves phv2 by this text's length.
                 return new FormattedInfoTwoPlaceHolders(
                     BuildAppendValue(m_Value, appended),
                     phv1, ShiftPosition(phv2, m_Value.Length), UpdateNumberPatternType(m_Options, t));
             }
         }

         /// <summary>
         /// Builds a many-placeholder result of this text followed by appended's. Entries in phvs
         /// from offsetOfAppend onward came from appended and are shifted in place by this text's
         /// length, while earlier entries belong to this fragment. Example: text "ab" and phvs [P,
         /// Q at 0, R at 3] with offset 1 give Q at 2 and R at 5.
         /// </summary>
         protected FormattedInfoMultiPlaceHolders BuildAppendMulti(int[] phvs, int offsetOfAppend, FormattedInfo appended, NumberPatternType t)
         {
             // This fragment has no text, so nothing needs shifting and appended's text is the
             // whole value.
             if (m_Value.Length < 1)
             {
                 return new FormattedInfoMultiPlaceHolders(appended.Value, phvs, UpdateNumberPatternType(m_Options, t));
             }
             else
             {
                 int addup = m_Value.Length;
                 for (; offsetOfAppend < phvs.Length; offsetOfAppend++)
                 {
                     phvs[offsetOfAppend] = ShiftPosition(phvs[offsetOfAppend], addup);
                 }

                 // Appended has placeholders but no text, so this text is kept and the appended
                 // placeholders now point at its end.
                 if (appended.ValueLength == 0)
                 {
                     return new FormattedInfoMultiPlaceHolders(m_Value, phvs, UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     return new FormattedInfoMultiPlaceHolders(BuildAppendValue(m_Value, appended),
                         phvs, UpdateNumberPatternType(m_Options, t));
                 }
             }
         }

         public override bool Empty
         {
             get { return false; }
         }

         public override int ValueLength
         {
             get { return m_Value.Length; }
         }

         public override char[] Value
         {
             get { return m_Value; }
         }

         /// <summary>
         /// An empty value gives "" without allocating a string.
         /// </summary>
         public override string StringValue
         {
             get { return m_Value.Length < 1 ? "" : new string(m_Value); }
         }


         /// <summary>
         /// The copy is skipped for empty text, so dest may be sized exactly.
         /// </summary>
         protected override void CopyValueTo(char[] dest, int offset)
         {
             if (m_Value.Length != 0)
             {
                 Array.Copy(m_Value, 0, dest, offset, m_Value.Length);
             }
         }

         /// <summary>
         /// Returns a new array holding this text and then the string. Placeholder positions need
         /// no change because they count from the start.
         /// </summary>
         protected char[] BuildAppendValue(string appended)
         {
             if (m_Value.Length < 1)
             {
                 return appended.ToCharArray();
             }
             else
             {
                 char[] newChars = new char[m_Value.Length + appended.Length];
                 Array.Copy(m_Value, 0, newChars, 0, m_Value.Length);
                 appended.CopyTo(0, newChars, m_Value.Length, appended.Length);
                 return newChars;
             }
         }

         /// <summary>
         /// Returns a new array holding the string and then this text. Callers shift placeholder
         /// positions by the string's length.
         /// </summary>
         protected char[] BuildInsertValue(string inserted)
         {
             if (m_Value.Length < 0)
             {
                 return inserted.ToCharArray();
             }
             else
             {
                 char[] newChars = new char[m_Value.Length + inserted.Length];
                 inserted.CopyTo(0, newChars, 0, inserted.Length);
                 Array.Copy(m_Value, 0, newChars, inserted.Length, m_Value.Length);
                 return newChars;
             }
         }

         /// <summary>
         /// This method and the two below decode the packed value that the subclass returns from
         /// GetPlaceHolderValue.
         /// </summary>
         public override char GetPlaceHolderChar(int index)
         {
             return FormattedInfo.GetChar(GetPlaceHolderValue(index));
         }

         public override bool GetPlaceHolderRepeated(int index)
         {
             return FormattedInfo.IsRepeated(GetPlaceHolderValue(index));
         }

         public override int GetPlaceHolderPosition(int index)
         {
             return FormattedInfo.GetPosition(GetPlaceHolderValue(index));
         }
     }

     /// <summary>
     /// Fragment with text and exactly one placeholder, which is either a single character or a
     /// repeated one.
     /// </summary>
     private class FormattedInfoOnePlaceHolder : FormattedInfoPlaceHolder
     {
         /// <summary>
         /// Packed placeholder holding the character, the repeated flag and the position in
         /// m_Value.
         /// </summary>
         private readonly int m_PlaceHolder;

         internal FormattedInfoOnePlaceHolder(char[] value, int placeholder, int options)
             : base(value, options)
         {
             m_PlaceHolder = placeholder;
         }

         internal FormattedInfoOnePlaceHolder(NumberPatternType t, int colorOption, char[] value, int placeholder)
             : base(t, colorOption, value)
         {
             m_PlaceHolder = placeholder;
         }

         internal override int GetPlaceHolderValue(int index)
         {
             // The index is ignored because there is only one placeholder.
             return m_PlaceHolder;
         }

         internal override void CopyPlaceHolderTo(int[] dest, int offset)
         {
             dest[offset] = m_PlaceHolder;
         }

         /// <summary>
         /// Only the range starting at 0 with count 1 exists. A count of 0 copies nothing, and any
         /// other range throws.
         /// </summary>
         internal override void CopyPlaceHolderTo(int srcOffset, int[] dest, int destOffset, int count)
         {
             if (srcOffset == 0 && count == 1)
             {
                 dest[destOffset] = m_PlaceHolder;
             }
             else if (count != 0)
             {
                 throw new IndexOutOfRangeException("Formatting-source offset=" + PalFormatter.IntToStr(srcOffset) + ", count=" + PalFormatter.IntToStr(count));
             }
         }

         /// <summary>
         /// A repeated placeholder fills a number of slots that depends on repeatCount and is not
         /// rewritten here, so false is returned. Otherwise the character or a space is written at
         /// its position, which is the same index in the expanded sequence because no placeholder
         /// comes before it.
         /// </summary>
         internal override bool UpdatePlaceHolders(char[] formattedCharSequence, int repeatCount, bool useSpace)
         {
             if (FormattedInfo.IsRepeated(m_PlaceHolder))
             {
                 return false;
             }
             formattedCharSequence[FormattedInfo.GetPosition(m_PlaceHolder)] =
                 useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder);
             return true;
         }

         public override int RepeatedPlaceHolderIndex
         {
             // Returns 0 when the only placeholder is repeated, and -1 otherwise.
             get { return FormattedInfo.IsRepeated(m_PlaceHolder) ? 0 : -1; }
         }

         public override int PlaceHolderCount
         {
             get { return 1; }
         }

         public override bool GetPlaceHolderRepeated(int index)
         {
             return FormattedInfo.IsRepeated(m_PlaceHolder);
         }

         public override char GetPlaceHolderChar(int index)
         {
             return FormattedInfo.GetChar(m_PlaceHolder);
         }

         public override int GetPlaceHolderPosition(int index)
         {
             return FormattedInfo.GetPosition(m_PlaceHolder);
         }

         /// <summary>
         /// Lays the placeholder into the text. A repeated one fills repeatCount slots and
         /// disappears when repeatCount is below 1. A single one takes one slot, and useSpace turns
         /// it into a space. useSpace does not change repeated characters.
         /// </summary>
         public override char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
         {
             // With no text, the result consists only of the placeholder characters.
             if (m_Value.Length < 1)
             {
                 if (FormattedInfo.IsRepeated(m_PlaceHolder))
                 {
                     if (repeatCount < 1)
                     {
                         return FormattedInfo.EMPTYVALUE;
                     }
                     else
                     {
                         // Example: repeatCount 3 with '*' gives "***".
                         char[] v1 = new char[repeatCount];
                         PalArrayUtil.Fill(v1, 0, repeatCount, FormattedInfo.GetChar(m_PlaceHolder));
                         return v1;
                     }
                 }
                 else
                 {
                     char[] v = new char[] { (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder)) };
                     return v;
                 }
             }
             else if (FormattedInfo.IsRepeated(m_PlaceHolder))
             {
                 if (repeatCount < 1)
                 {
                     // With a repeat of zero or less the placeholder is dropped and the stored
                     // array is returned as is.
                     return m_Value;
                 }
                 else
                 {
                     // Puts the text before pos, then repeatCount copies, then the rest moved
                     // right by repeatCount. Example: "ab" with '*' at pos 1 and repeatCount 3
                     // gives "a***b".
                     char[] v = new char[m_Value.Length + repeatCount];
                     int pos = FormattedInfo.GetPosition(m_PlaceHolder);
                     if (pos > 0)
                     {
                         Array.Copy(m_Value, 0, v, 0, pos);
                     }
                     if (repeatCount == 1)
                     {
                         v[pos] = FormattedInfo.GetChar(m_PlaceHolder);
                     }
                     else
                     {
                         PalArrayUtil.Fill(v, pos, pos + repeatCount, FormattedInfo.GetChar(m_PlaceHolder));
                     }
                     // A pos equal to the text length puts the placeholder at the end, leaving no
                     // tail to copy.
                     if (pos < m_Value.Length)
                     {
                         Array.Copy(m_Value, pos, v, pos + repeatCount, m_Value.Length - pos);
                     }
                     return v;
                 }
             }
             else
             {
                 // A single placeholder adds one slot. Example: "ab" with 'x' at pos 0 gives
                 // "xab", or " ab" with useSpace.
                 char[] v = new char[m_Value.Length + 1];
                 int pos = FormattedInfo.GetPosition(m_PlaceHolder);
                 if (pos > 0)
                 {
                     Array.Copy(m_Value, 0, v, 0, pos);
                 }
                 v[pos] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder));
                 if (pos < m_Value.Length)
                 {
                     Array.Copy(m_Value, pos, v, pos + 1, m_Value.Length - pos);
                 }
                 return v;
             }
         }


         internal override FormattedInfo AppendValue(string appended)
         {
             // Text added at the end leaves a position that counts from the start unchanged, so
             // the packed value is reused.
             return new FormattedInfoOnePlaceHolder(BuildAppendValue(appended), m_PlaceHolder, m_Options);
         }

         internal override FormattedInfo InsertValue(string inserted)
         {
             // Text put in front moves the placeholder right by the string's length.
             return new FormattedInfoOnePlaceHolder(BuildInsertValue(inserted), FormattedInfo.ShiftPosition(m_PlaceHolder, inserted.Length), m_Options);
         }

         /// <summary>
         /// Joins appended after this fragment. When appended has no placeholders, or both sides
         /// hold a repeated one, only the text is joined and this placeholder is kept, so at most
         /// one repeated slot remains. Otherwise the placeholders are merged in order, this one
         /// first, with appended's moved past this text.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             if ((appended.PlaceHolderCount == 0) ||
                 (appended.PlaceHolderCount == 1 && FormattedInfo.IsRepeated(m_PlaceHolder) && appended.RepeatedPlaceHolderIndex > -1)
                 )
             {
                 // With no text to add, this fragment is kept, or copied with the new type.
                 if (appended.ValueLength == 0)
                 {
                     return NumberPatternType == t ? this : (new FormattedInfoOnePlaceHolder(m_Value, m_PlaceHolder, FormattedInfo.UpdateNumberPatternType(m_Options, t)));
                 }
                 else if (m_Value.Length < 1)
                 {
                     // This text is empty, so appended's text becomes the value and this
                     // placeholder needs no shift.
                     return new FormattedInfoOnePlaceHolder(appended.Value, m_PlaceHolder, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     return new FormattedInfoOnePlaceHolder(FormattedInfoPlaceHolder.BuildAppendValue(m_Value, appended),
                         m_PlaceHolder, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
             }
             // From here appended has placeholders, and it is read as a FormattedInfoPlaceHolder
             // to get at its packed values.
             FormattedInfoPlaceHolder appendedPH = (FormattedInfoPlaceHolder)appended;
             // Appended has one placeholder and the two are not both repeated, so two placeholders
             // result.
             if (appended.PlaceHolderCount == 1)
             {
                 return BuildAppendTwo(m_PlaceHolder, appendedPH.GetPlaceHolderValue(0), appended, t);
             }
             // Both sides hold a repeated placeholder: appended's repeated one is dropped and this
             // one is kept.
             if (FormattedInfo.IsRepeated(m_PlaceHolder))
             {
                 int idx = appended.RepeatedPlaceHolderIndex;
                 if (idx > -1)
                 {
                     if (appended.PlaceHolderCount == 2)
                     {
                         // Keeps appended's other placeholder: index 1 when its first entry is the
                         // repeated one, 0 otherwise.
                         return BuildAppendTwo(m_PlaceHolder, appendedPH.GetPlaceHolderValue(appended.GetPlaceHolderRepeated(0) ? 1 : 0), appended, t);
                     }
                     // Appended's count, minus its repeated entry, plus this placeholder gives the
                     // same length. Example: appended [A, R, B] with R at index 1 gives [this, A,
                     // B].
                     int[] newPhvs = new int[appended.PlaceHolderCount];
                     newPhvs[0] = m_PlaceHolder;
                     if (idx > 0)
                     {
                         // Entries before the repeated one follow this placeholder in their
                         // original order.
                         appendedPH.CopyPlaceHolderTo(0, newPhvs, 1, idx);
                     }
                     if (idx < appendedPH.PlaceHolderCount - 1)
                     {
                         // Entries after the repeated one move down one slot to close the gap left
                         // by the dropped entry.
                         appendedPH.CopyPlaceHolderTo(idx + 1, newPhvs, idx + 1, appended.PlaceHolderCount - idx - 1);
                     }
                     // Entries from index 1 onward came from appended and are shifted past this
                     // text.
                     return BuildAppendMulti(newPhvs, 1, appended, t);
                 }
             }
             // With no repeated pair to merge, this placeholder comes first, followed by all of
             // appended's.
             int[] phvs = new int[appended.PlaceHolderCount + 1];
             phvs[0] = m_PlaceHolder;
             appendedPH.CopyPlaceHolderTo(phvs, 1);
             return BuildAppendMulti(phvs, 1, appended, t);
         }

         /// <summary>
         /// Puts inserted before this fragment. Plain text in front moves this placeholder right by
         /// the text's length. A fragment with placeholders builds the result through its own
         /// Append, with this fragment after it.
         /// </summary>
         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             if (inserted.PlaceHolderCount == 0)
             {
                 if (inserted.ValueLength == 0)
                 {
                     return NumberPatternType == t ? this : (new FormattedInfoOnePlaceHolder(m_Value, m_PlaceHolder, FormattedInfo.UpdateNumberPatternType(m_Options, t)));
                 }
                 else if (m_Value.Length < 1)
                 {
                     return new FormattedInfoOnePlaceHolder(inserted.Value, FormattedInfo.ShiftPosition(m_PlaceHolder, inserted.ValueLength), FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     // Writes inserted's text followed by this text, the latter through this
                     // fragment's CopyValueTo.
                     return new FormattedInfoOnePlaceHolder(
                         FormattedInfoPlaceHolder.BuildAppendValue(inserted.Value, this),
                         FormattedInfo.ShiftPosition(m_PlaceHolder, inserted.ValueLength), FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
             }
             return inserted.Append(this, t);
         }
     }

     /// <summary>
     /// Fragment with text and two placeholders. The first is expected at or before the second,
     /// because every layout step copies the text between them in that order.
     /// </summary>
     private class FormattedInfoTwoPlaceHolders : FormattedInfoPlaceHolder
     {
         private readonly int m_PlaceHolder1;
         private readonly int m_PlaceHolder2;

         internal FormattedInfoTwoPlaceHolders(char[] value, int placeholder1, int placeholder2, int options)
             : base(value, options)
         {
             m_PlaceHolder1 = placeholder1;
             m_PlaceHolder2 = placeholder2;
         }

         internal FormattedInfoTwoPlaceHolders(NumberPatternType t, int colorOption, char[] value, int placeholder1, int placeholder2)
             : base(t, colorOption, value)
         {
             m_PlaceHolder1 = placeholder1;
             m_PlaceHolder2 = placeholder2;
         }

         internal override int GetPlaceHolderValue(int index)
         {
             // Any index above 0 selects the second placeholder, while 0 and negative values
             // select the first.
             return (index > 0 ? m_PlaceHolder2 : m_PlaceHolder1);
         }

         internal override void CopyPlaceHolderTo(int[] dest, int offset)
         {
             dest[offset] = m_PlaceHolder1;
             dest[offset + 1] = m_PlaceHolder2;
         }

         /// <summary>
         /// The ranges held are (0,1), (0,2) and (1,1). A count of 0 copies nothing, and any other
         /// range throws.
         /// </summary>
         internal override void CopyPlaceHolderTo(int srcOffset, int[] dest, int destOffset, int count)
         {
             if (srcOffset == 0)
             {
                 if (count == 1)
                 {
                     dest[destOffset] = m_PlaceHolder1;
                 }
                 else if (count == 2)
                 {
                     dest[destOffset] = m_PlaceHolder1;
                     dest[destOffset + 1] = m_PlaceHolder2;
                 }
                 else if (count != 0)
                 {
                     throw new IndexOutOfRangeException("Formatting-source offset=" + PalFormatter.IntToStr(srcOffset) + ", count=" + PalFormatter.IntToStr(count));
                 }
             }
             else if (srcOffset == 1 && count == 1)
             {
                 dest[destOffset] = m_PlaceHolder2;
             }
             else if (count != 0)
             {
                 throw new IndexOutOfRangeException("Formatting-source offset=" + PalFormatter.IntToStr(srcOffset) + ", count=" + PalFormatter.IntToStr(count));
             }
         }

         /// <summary>
         /// Rewrites the single-character slots of a sequence laid out with the same repeatCount.
         /// If the first placeholder is repeated, the second sits after those copies, at its
         /// position plus repeatCount. If the first is single, it stays at its own position, and a
         /// single second one sits one slot past its own position. A repeated second placeholder is
         /// not written, and every path returns true.
         /// </summary>
         internal override bool UpdatePlaceHolders(char[] formattedCharSequence, int repeatCount, bool useSpace)
         {
             if (FormattedInfo.IsRepeated(m_PlaceHolder1))
             {
                 formattedCharSequence[FormattedInfo.GetPosition(m_PlaceHolder2) + repeatCount] =
                     useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2);
                 return true;
             }
             else
             {
                 formattedCharSequence[FormattedInfo.GetPosition(m_PlaceHolder1)] =
                     useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1);
                 if (!FormattedInfo.IsRepeated(m_PlaceHolder2))
                 {
                     formattedCharSequence[FormattedInfo.GetPosition(m_PlaceHolder2) + 1] =
                         useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2);
                 }
                 return true;
             }
         }

         /// <summary>
         /// Reports the first repeated placeholder. The result is 1 only when the first is single
         /// and the second is repeated.
         /// </summary>
         public override int RepeatedPlaceHolderIndex
         {
             get
             {
                 if (FormattedInfo.IsRepeated(m_PlaceHolder1))
                 {
                     return 0;
                 }
                 else if (FormattedInfo.IsRepeated(m_PlaceHolder2))
                 {
                     return 1;
                 }
                 else return -1;
             }
         }

         public override int PlaceHolderCount
         {
             get { return 2; }
         }

         public override bool GetPlaceHolderRepeated(int index)
         {
             return FormattedInfo.IsRepeated(index > 0 ? m_PlaceHolder2 : m_PlaceHolder1);
         }

         public override char GetPlaceHolderChar(int index)
         {
             return FormattedInfo.GetChar(index > 0 ? m_PlaceHolder2 : m_PlaceHolder1);
         }

         public override int GetPlaceHolderPosition(int index)
         {
             return FormattedInfo.GetPosition(index > 0 ? m_PlaceHolder2 : m_PlaceHolder1);
         }

         /// <summary>
         /// Lays both placeholders into the text, the first before the second. Repeated slots
         /// expand to repeatCount copies or vanish below 1, and single slots take one character, or
         /// a space with useSpace. When both are repeated, only the second expands, because the
         /// second is tested first.
         /// </summary>
         public override char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
         {
             // With no text, only the placeholder characters appear.
             if (m_Value.Length < 1)
             {
                 if (FormattedInfo.IsRepeated(m_PlaceHolder2))
                 {
                     if (repeatCount < 1)
                     {
                         char[] v = new char[] { (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1)) };
                         return v;
                     }
                     else
                     {
                         // A single first character is followed by repeatCount copies of the
                         // second. Example: 'x' and then '*' three times gives "x***".
                         char[] v = new char[repeatCount + 1];
                         v[0] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1));
                         PalArrayUtil.Fill(v, 1, repeatCount + 1, FormattedInfo.GetChar(m_PlaceHolder2));
                         return v;
                     }
                 }
                 else if (FormattedInfo.IsRepeated(m_PlaceHolder1))
                 {
                     if (repeatCount < 1)
                     {
                         char[] v = new char[] { (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2)) };
                         return v;
                     }
                     else
                     {
                         // repeatCount copies of the first are followed by the single second.
                         // Example: '*' three times and then 'x' gives "***x".
                         char[] v = new char[repeatCount + 1];
                         v[repeatCount] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2));
                         PalArrayUtil.Fill(v, 0, repeatCount, FormattedInfo.GetChar(m_PlaceHolder1));
                         return v;
                     }
                 }
                 else
                 {
                     if (useSpace)
                     {
                         char[] v = new char[] { ' ', ' ' };
                         return v;
                     }
                     else
                     {
                         char[] v = new char[] { FormattedInfo.GetChar(m_PlaceHolder1), FormattedInfo.GetChar(m_PlaceHolder2) };
                         return v;
                     }
                 }
             }
             else if (FormattedInfo.IsRepeated(m_PlaceHolder2))
             {
                 // A repeat below 1 drops the repeated second placeholder and inserts only the
                 // first.
                 if (repeatCount < 1)
                 {
                     // place holder1 + value + place holder2
                     char[] v = new char[m_Value.Length + 1];
                     int pos = FormattedInfo.GetPosition(m_PlaceHolder1);
                     if (pos > 0)
                     {
                         Array.Copy(m_Value, 0, v, 0, pos);
                     }
                     v[pos] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1));
                     if (pos < m_Value.Length)
                     {
                         Array.Copy(m_Value, pos, v, pos + 1, m_Value.Length - pos);
                     }
                     return v;
                 }
                 else
                 {
                     // place holder1 + value + repeated place holder2
                     char[] v = new char[m_Value.Length + repeatCount + 1];
                     int pos = FormattedInfo.GetPosition(m_PlaceHolder1);
                     if (pos > 0)
                     {
                         Array.Copy(m_Value, 0, v, 0, pos);
                     }
                     v[pos] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1));
                     // The text between the two positions moves right by one for the first
                     // placeholder. The repeated copies start one past the second position, and
                     // the tail moves by repeatCount + 1. Example: "abc" with 'x' at 1, '*' at 2
                     // and repeatCount 2 gives "axb**c".
                     int startPos = FormattedInfo.GetPosition(m_PlaceHolder2);
                     if (pos < startPos)
                     {
                         Array.Copy(m_Value, pos, v, pos + 1, startPos - pos);
                     }
                     PalArrayUtil.Fill(v, startPos + 1, startPos + 1 + repeatCount, FormattedInfo.GetChar(m_PlaceHolder2));
                     if (startPos < m_Value.Length)
                     {
                         Array.Copy(m_Value, startPos, v, startPos + repeatCount + 1, m_Value.Length - startPos);
                     }
                     return v;
                 }
             }
             else if (FormattedInfo.IsRepeated(m_PlaceHolder1))
             {
                 // A repeat below 1 drops the repeated first placeholder and inserts only the
                 // second, at its own position.
                 if (repeatCount < 1)
                 {
                     // value + place holder2 
                     char[] v = new char[m_Value.Length + 1];
                     int pos = FormattedInfo.GetPosition(m_PlaceHolder2);
                     if (pos > 0)
                     {
                         Array.Copy(m_Value, 0, v, 0, pos);
                     }
                     v[pos] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2));
                     if (pos < m_Value.Length)
                     {
                         Array.Copy(m_Value, pos, v, pos + 1, m_Value.Length - pos);
                     }
                     return v;
                 }
                 else
                 {
                     // repeated place holder1 + value + place holder2
                     char[] v = new char[m_Value.Length + repeatCount + 1];
                     // The first placeholder's copies fill repeatCount slots at its position. The
                     // text up to the second position therefore moves by repeatCount, and the
                     // second character lands at its position plus repeatCount. Example: "ab" with
                     // '*' at 0, 'x' at 1 and repeatCount 2 gives "**axb".
                     int pos = FormattedInfo.GetPosition(m_PlaceHolder1);
                     if(pos >0)
                     {
                         Array.Copy(m_Value, 0, v, 0, pos);
                     }
                     PalArrayUtil.Fill(v, pos, pos + repeatCount, FormattedInfo.GetChar(m_PlaceHolder1));
                     int pos2 = FormattedInfo.GetPosition(m_PlaceHolder2);
                     if (pos < pos2 )
                     {
                         Array.Copy(m_Value, pos, v, pos + repeatCount, pos2 - pos);
                     }
                     v[pos2 + repeatCount] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2));
                     if (pos2 < m_Value.Length)
                     {
                         Array.Copy(m_Value, pos2, v, pos2 + repeatCount + 1, m_Value.Length - pos2);
                     }
                     return v;
                 }
             }
             else
             {
                 // place holder1 + value + place holder2
                 char[] v = new char[m_Value.Length + 2];
                 // Both placeholders are single, so the text between them moves by one and the
                 // tail moves by two. Example: "ab" with 'x' at 0 and 'y' at 2 gives "xaby".
                 int pos = FormattedInfo.GetPosition(m_PlaceHolder1);
                 if (pos > 0)
                 {
                     Array.Copy(m_Value, 0, v, 0, pos);
                 }
                 v[pos] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder1));
                 int startPos = FormattedInfo.GetPosition(m_PlaceHolder2);
                 if (pos < startPos)
                 {
                     Array.Copy(m_Value, pos, v, pos + 1, startPos - pos);
                 }
                 v[startPos + 1] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolder2));
                 if (startPos < m_Value.Length)
                 {
                     Array.Copy(m_Value, startPos, v, startPos + 2, m_Value.Length - startPos);
                 }
                 return v;
             }
         }


         internal override FormattedInfo AppendValue(string appended)
         {
             // Text added after both positions leaves both packed values unchanged.
             return new FormattedInfoTwoPlaceHolders(BuildAppendValue(appended), m_PlaceHolder1, m_PlaceHolder2, m_Options);
         }

         internal override FormattedInfo InsertValue(string inserted)
         {
             // Text in front moves both placeholders right by the string's length.
             return new FormattedInfoTwoPlaceHolders(BuildInsertValue(inserted),
                 FormattedInfo.ShiftPosition(m_PlaceHolder1, inserted.Length),
                 FormattedInfo.ShiftPosition(m_PlaceHolder2, inserted.Length),
                 m_Options);
         }

         /// <summary>
         /// Only the text is joined when appended has no placeholders, or has one repeated
         /// placeholder while this fragment also holds a repeated one; appended's placeholder is
         /// then dropped. Otherwise every placeholder is kept, this fragment's two first, and
         /// appended's are shifted past this text.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             if ((appended.PlaceHolderCount == 0) ||
                 (appended.PlaceHolderCount == 1 && RepeatedPlaceHolderIndex > -1 && appended.RepeatedPlaceHolderIndex > -1)
                 )
             {
                 if (appended.ValueLength == 0)
                 {
                     return NumberPatternType == t ? this : (new FormattedInfoTwoPlaceHolders(m_Value, m_PlaceHolder1, m_PlaceHolder2,
                         FormattedInfo.UpdateNumberPatternType(m_Options, t)));
                 }
                 else if (m_Value.Length < 1)
                 {
                     return new FormattedInfoTwoPlaceHolders(appended.Value,
                         m_PlaceHolder1, m_PlaceHolder2, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     return new FormattedInfoTwoPlaceHolders(FormattedInfoPlaceHolder.BuildAppendValue(m_Value, appended),
                         m_PlaceHolder1, m_PlaceHolder2, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
             }
             FormattedInfoPlaceHolder appendedPH = (FormattedInfoPlaceHolder)appended;
             // Repeated entries are not merged on this path, so the result can hold more than one
             // repeated placeholder.
             int[] phvs = new int[2 + appended.PlaceHolderCount];
             phvs[0] = m_PlaceHolder1;
             phvs[1] = m_PlaceHolder2;
             appendedPH.CopyPlaceHolderTo(phvs, 2);
             return BuildAppendMulti(phvs, 2, appended, t);
         }

         /// <summary>
         /// Follows the same rules as the one-placeholder Insert, with both positions moved by the
         /// inserted text's length.
         /// </summary>
         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             if (inserted.PlaceHolderCount == 0)
             {
                 if (inserted.ValueLength == 0)
                 {
                     return this.NumberPatternType == t ? this : (new FormattedInfoTwoPlaceHolders(m_Value,
                         m_PlaceHolder1, m_PlaceHolder2, FormattedInfo.UpdateNumberPatternType(m_Options, t)));
                 }
                 else if (m_Value.Length < 1)
                 {
                     return new FormattedInfoTwoPlaceHolders(inserted.Value,
                         FormattedInfo.ShiftPosition(m_PlaceHolder1, inserted.ValueLength), FormattedInfo.ShiftPosition(m_PlaceHolder2, inserted.ValueLength),
                         FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     return new FormattedInfoTwoPlaceHolders(
                         FormattedInfoPlaceHolder.BuildAppendValue(inserted.Value, this),
                         FormattedInfo.ShiftPosition(m_PlaceHolder1, inserted.ValueLength), FormattedInfo.ShiftPosition(m_PlaceHolder2, inserted.ValueLength),
                         FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
             }
             return inserted.Append(this, t);
         }
     }

     /// <summary>
     /// Fragment with text and any number of placeholders, stored in text order.
     /// </summary>
     private class FormattedInfoMultiPlaceHolders : FormattedInfoPlaceHolder
     {
         /// <summary>
         /// Packed placeholders in text order. ShiftPosition changes these entries in place, and
         /// some joins hand this same array to a new instance.
         /// </summary>
         private readonly int[] m_PlaceHolders;

         internal FormattedInfoMultiPlaceHolders(char[] value, int[] placeholders, int options)
             : base(value, options)
         {
             m_PlaceHolders = placeholders;
         }

         internal FormattedInfoMultiPlaceHolders(NumberPatternType t, int colorOption, char[] value, int[] placeholders)
             : base(t, colorOption, value)
         {
             m_PlaceHolders = placeholders;
         }

         internal override int GetPlaceHolderValue(int index)
         {
             return m_PlaceHolders[index];
         }

         internal override void CopyPlaceHolderTo(int[] dest, int offset)
         {
             Array.Copy(m_PlaceHolders, 0, dest, offset, m_PlaceHolders.Length);
         }

         /// <summary>
         /// Throws IndexOutOfRangeException when the requested range runs past the end of the
         /// stored array.
         /// </summary>
         internal override void CopyPlaceHolderTo(int srcOffset, int[] dest, int destOffset, int count)
         {
             if (srcOffset + count > m_PlaceHolders.Length)
             {
                 throw new IndexOutOfRangeException("Formatting-source offset=" + PalFormatter.IntToStr(srcOffset) + ", count=" + PalFormatter.IntToStr(count));
             }
             Array.Copy(m_PlaceHolders, srcOffset, dest, destOffset, count);
         }

         /// <summary>
         /// Scans from the end, so the last repeated placeholder is the one reported.
         /// </summary>
         public override int RepeatedPlaceHolderIndex
         {
             get
             {
                 for (int i = m_PlaceHolders.Length - 1; i > -1; i--)
                 {
                     if (IsRepeated(m_PlaceHolders[i]))
                     {
                         return i;
                     }
                 }
                 return -1;
             }
         }

         public override int PlaceHolderCount
         {
             get { return m_PlaceHolders.Length; }
         }

         public override bool GetPlaceHolderRepeated(int index)
         {
             return FormattedInfo.IsRepeated(m_PlaceHolders[index]);
         }

         public override char GetPlaceHolderChar(int index)
         {
             return FormattedInfo.GetChar(m_PlaceHolders[index]);
         }

         public override int GetPlaceHolderPosition(int index)
         {
             return FormattedInfo.GetPosition(m_PlaceHolders[index]);
         }

         /// <summary>
         /// Lays every placeholder into the text. Only the placeholder at RepeatedPlaceHolderIndex,
         /// the last repeated one, expands to repeatCount copies, and any earlier repeated entry is
         /// written as one character. Each text gap is copied to its own offset plus the slots that
         /// earlier placeholders already took.
         /// </summary>
         public override char[] GetFormattedCharSequenceWithPlaceHolder(int repeatCount, bool useSpace)
         {
             // Negative counts act as zero, so the repeated slot takes no space and the array is
             // not shorter than the text plus the other placeholders.
             if (repeatCount < 0) repeatCount = 0;

             int repeatedIndex = RepeatedPlaceHolderIndex;
             char[] v;
             int start = 0;
             // With no repeated placeholder, each one takes one slot. Example: "abcd" with 'x' at
             // 1 and 'y' at 3 gives a, x, bc, y and then the tail d: "axbcyd".
             if (repeatedIndex < 0)
             {
                 v = new char[m_Value.Length + m_PlaceHolders.Length];
                 for (int i = 0; i < m_PlaceHolders.Length; i++)
                 {
                     int pos = FormattedInfo.GetPosition(m_PlaceHolders[i]);
                     if (pos > start)
                     {
                         Array.Copy(m_Value, start, v, start + i, pos - start);
                     }
                     v[pos + i] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolders[i]));
                     start = pos;
                 }
             }
             else
             {
                 // The repeated slot counts as repeatCount instead of 1. Example: "ab" with 'x' at
                 // 1, a repeated '*' at 2 and repeatCount 3 gives length 2 + 2 + 3 - 1 = 6.
                 v = new char[m_Value.Length + m_PlaceHolders.Length + repeatCount - 1];
                 if (repeatedIndex > 0)
                 {
                     for (int i = 0; i < repeatedIndex; i++)
                     {
                         int pos = FormattedInfo.GetPosition(m_PlaceHolders[i]);
                         if (pos > start)
                         {
                             Array.Copy(m_Value, start, v, start + i, pos - start);
                         }
                         v[pos + i] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolders[i]));
                         start = pos;
                     }
                 }
                 // With repeatCount 0 nothing is copied here and start stays where it is. The
                 // pending gap is copied by the next placeholder or by the tail step.
                 if (repeatCount > 0)
                 {
                     int pos = FormattedInfo.GetPosition(m_PlaceHolders[repeatedIndex]);
                     if (pos > start)
                     {
                         Array.Copy(m_Value, start, v, start + repeatedIndex, pos - start);
                         start = pos;
                     }
                     // The placeholders before this one took one slot each, so the copies start at
                     // start + repeatedIndex. Continuing the example: "a", 'x', "b", then '*' in
                     // slots 3 to 5, giving "axb***".
                     PalArrayUtil.Fill(v, start + repeatedIndex, start + repeatedIndex + repeatCount, FormattedInfo.GetChar(m_PlaceHolders[repeatedIndex]));
                 }
                 // Placeholders after the repeated one are offset by their index plus repeatCount
                 // - 1, because the repeated slot took repeatCount slots instead of one.
                 repeatedIndex++;
                 if (repeatedIndex < m_PlaceHolders.Length)
                 {
                     for (; repeatedIndex < m_PlaceHolders.Length; repeatedIndex++)
                     {
                         int pos = FormattedInfo.GetPosition(m_PlaceHolders[repeatedIndex]);
                         if (pos > start)
                         {
                             Array.Copy(m_Value, start, v,
                                 start + repeatedIndex + repeatCount - 1, pos - start);
                         }
                         v[pos + repeatedIndex + repeatCount - 1] = (useSpace ? ' ' : FormattedInfo.GetChar(m_PlaceHolders[repeatedIndex]));
                         start = pos;
                     }
                 }
             }
             if (start < m_Value.Length)
             {
                 // The text after the last placeholder fills the end of v, whatever branch ran
                 // above.
                 Array.Copy(m_Value, start, v, v.Length - (m_Value.Length - start), m_Value.Length - start);
             }
             return v;
         }

         /// <summary>
         /// Moves every position by offset, changing this instance's own array in place.
         /// </summary>
         private void ShiftPosition(int offset)
         {
             for (int i = m_PlaceHolders.Length - 1; i > -1; i--)
             {
                 m_PlaceHolders[i] = FormattedInfo.ShiftPosition(m_PlaceHolders[i], offset);
             }
         }

         
         internal override FormattedInfo AppendValue(string appended)
         {
             // Positions count from the start, so text added at the end leaves them unchanged. The
             // placeholder array is handed to the new instance as it is.
             return new FormattedInfoMultiPlaceHolders(BuildAppendValue(appended), m_PlaceHolders, m_Options);
         }

         /// <summary>
         /// Shifts this instance's own placeholder array by the inserted length, then passes that
         /// same array to the new instance, so both see the new positions.
         /// </summary>
         internal override FormattedInfo InsertValue(string inserted)
         {
             ShiftPosition(inserted.Length);
             return new FormattedInfoMultiPlaceHolders(BuildInsertValue(inserted), m_PlaceHolders, m_Options);
         }

         /// <summary>
         /// A text-only join applies when appended has no placeholders, or has a single repeated
         /// one while this fragment also holds a repeated one; appended's placeholder is then
         /// dropped. If both sides otherwise hold a repeated placeholder, appended's repeated entry
         /// is dropped and the rest follow this fragment's entries. In every other case all entries
         /// are concatenated. Appended entries are shifted past this text.
         /// </summary>
         internal override FormattedInfo Append(FormattedInfo appended, NumberPatternType t)
         {
             int idx = appended.RepeatedPlaceHolderIndex;
             if (appended.PlaceHolderCount < 1 || 
                 (idx > -1 && appended.PlaceHolderCount == 1 && RepeatedPlaceHolderIndex > -1))
             {
                 if(appended.ValueLength < 1)
                 {
                     return NumberPatternType == t ? this : (new FormattedInfoMultiPlaceHolders(m_Value,
                         m_PlaceHolders, UpdateNumberPatternType(m_Options, t)));
                 }
                 else if(m_Value.Length <1)
                 {
                     return new FormattedInfoMultiPlaceHolders(appended.Value,
                        m_PlaceHolders, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
                 else
                 {
                     return new FormattedInfoMultiPlaceHolders(BuildAppendValue(m_Value, appended),
                        m_PlaceHolders, FormattedInfo.UpdateNumberPatternType(m_Options, t));
                 }
             }
             FormattedInfoPlaceHolder appendedPH = (FormattedInfoPlaceHolder)appended;
             if (idx > -1 && RepeatedPlaceHolderIndex > -1)
             {
                 // Example: this fragment's [p0, p1] and appended [A, R, B] with R at 1 give [p0,
                 // p1, A, B].
                 int[] newPhvs = new int[m_PlaceHolders.Length + appendedPH.PlaceHolderCount - 1];
                 Array.Copy(m_PlaceHolders, 0, newPhvs, 0, m_PlaceHolders.Length);
                 if(idx >0)
                 {
                     appendedPH.CopyPlaceHolderTo(0, newPhvs, m_PlaceHolders.Length, idx);
                 }
                 // idx now points at the entry after the dropped one, which lands one slot before
                 // its offset in appended.
                 idx++;
                 if(idx < appendedPH.PlaceHolderCount)
                 {
                     appendedPH.CopyPlaceHolderTo(idx, newPhvs, m_PlaceHolders.Length + idx - 1, appendedPH.PlaceHolderCount - idx);
                 }
                 // Entries from m_PlaceHolders.Length onward came from appended and are shifted
                 // past this text.
                 return BuildAppendMulti(newPhvs, m_PlaceHolders.Length, appended, t);
             }
             int[] phvs = new int[m_PlaceHolders.Length + appendedPH.PlaceHolderCount];
             Array.Copy(m_PlaceHolders, 0, phvs, 0, m_PlaceHolders.Length);
             appendedPH.CopyPlaceHolderTo(phvs, m_PlaceHolders.Length);
             return BuildAppendMulti(phvs, m_PlaceHolders.Length, appended, t);
         }

         /// <summary>
         /// Plain text in front shifts this instance's placeholder array in place, and that same
         /// array goes to the result. A fragment with placeholders builds the result through its
         /// own Append, with this fragment after it.
         /// </summary>
         internal override FormattedInfo Insert(FormattedInfo inserted, NumberPatternType t)
         {
             int idx = inserted.RepeatedPlaceHolderIndex;
             if (inserted.PlaceHolderCount < 1)
             {
                 if(inserted.ValueLength <1)
                 {
                     return NumberPatternType == t ? this : (new FormattedInfoMultiPlaceHolders(m_Value,
                         m_PlaceHolders, UpdateNumberPatternType(m_Options, t)));
                 }
                 else
                 {
                     ShiftPosition(inserted.ValueLength);
                     if(m_Value.Length<1)
                     {
                         return new FormattedInfoMultiPlaceHolders(inserted.Value,
                             m_PlaceHolders, UpdateNumberPatternType(m_Options, t));
                     }
                     else
                     {
                         return new FormattedInfoMultiPlaceHolders(BuildAppendValue(inserted.Value, this),
                             m_PlaceHolders, UpdateNumberPatternType(m_Options, t));
                     }
                 }
             }
             return inserted.Append(this, t);
         }

         /// <summary>
         /// Rewrites the slots of a sequence laid out with the same repeatCount, where negative
         /// counts act as zero. Until the first repeated placeholder, entry i sits at its position
         /// plus i. That repeated entry is skipped. Later entries, whatever their flag, sit at
         /// their position plus i plus repeatCount - 1. Example: 'x' at 1 followed by a repeated
         /// entry, with repeatCount 3, writes x at index 1 only.
         /// </summary>
         internal override bool UpdatePlaceHolders(char[] formattedCharSequence, int repeatCount, bool useSpace)
         {
             if (repeatCount < 0) repeatCount = 0;
             bool repeated = false;
             for (int i = 0; i < m_PlaceHolders.Length; i++)
             {
                 if (repeated)
                 {
                     formattedCharSequence[i + repeatCount - 1 + GetPosition(m_PlaceHolders[i])] = useSpace ? ' ' : GetChar(m_PlaceHolders[i]);
                 }
                 else if (GetPlaceHolderRepeated(i))
                 {
                     repeated = true;
                 }
                 else
                 {
                     formattedCharSequence[i + GetPosition(m_PlaceHolders[i])] = useSpace ? ' ' : GetChar(m_PlaceHolders[i]);
                 }
             }
             return true;
         }
     }
 }
}
