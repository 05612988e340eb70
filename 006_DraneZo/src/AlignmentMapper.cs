/*
 * Translates a CSS vertical-alignment value into an AlignmentCode by comparing it in turn with
 * each predefined value in Defaults2.Alignment and returning the code of the first match.
 */
using System;

internal static class AlignmentMapper
{
   public static AlignmentCode MapAlignment(CssValue boxBorder)
   {
      if (boxBorder == Defaults2.Alignment.Baseline)
      {
         return AlignmentCode.Baseline;
      }

      if (boxBorder == Defaults2.Alignment.Sub)
      {
         return AlignmentCode.Sub;
      }

      if (boxBorder == Defaults2.Alignment.Super)
      {
         return AlignmentCode.Super;
      }

      if (boxBorder == Defaults2.Alignment.TextTop)
      {
         return AlignmentCode.TextTop;
      }

      if (boxBorder == Defaults2.Alignment.Middle)
      {
         return AlignmentCode.Middle;
      }

      if (boxBorder == Defaults2.Alignment.TextBottom)
      {
         return AlignmentCode.TextBottom;
      }

      if (boxBorder == Defaults2.Alignment.Top)
      {
         return AlignmentCode.Top;
      }

      if (boxBorder == Defaults2.Alignment.Bottom)
      {
         return AlignmentCode.Bottom;
      }

      if (boxBorder == Defaults2.Alignment.Center)
      {
         return AlignmentCode.Center;
      }

      // A value that matches none of the nine predefined alignments throws an ArgumentException
      // instead of falling back to a default code.
      throw new ArgumentException(StringTable2.GetString2(2121861055), StringTable2.GetString2(2121861023));
   }
}
