/*
 * Static helpers that compare two texts character by character to find their shared start or end,
 * and rebuild text from a list of diff operations by skipping one kind of operation.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;

internal sealed class PageTextAssembler
{
	 /// <summary>
	 /// Scans up to the shorter length and stops at the first mismatch: "abcd" and "abxy" give
	 /// "ab". An empty argument gives an empty result.
	 /// </summary>
	 public static string CommonPrefix(string first, string second)
	 {
		 int length = System.Math.Min(first.Length, second.Length);
		 int index = 0;
		 for (; index < length; index++)
		 {
			if (first[index] != second[index])
			{
			   break;
			}
		 }
		 
		 return first.Substring(0, index);
	 }

	 
	 /// <summary>
	 /// Same scan on builders; only the matching span is copied out.
	 /// </summary>
	 public static string CommonPrefix(System.Text.StringBuilder first, System.Text.StringBuilder second)
	 {
		 int length = System.Math.Min(first.Length, second.Length);
		 int index = 0;
		 for (; index < length; index++)
		 {
			if (first[index] != second[index])
			{
			   break;
			}
		 }

		 return first.ToString(0, index);
	 }

	 
	 /// <summary>
	 /// Matches from the end but never looks before start in either string, and throws unless start
	 /// lies inside both strings. Example: "xabc" and "yzabc" with start 1 give a limit of 3; all
	 /// three end characters match, so the result is "abc".
	 /// </summary>
	 public static string CommonSuffix(string first, string second, int start)
	 {
		 if (start < 0 || start >= first.Length || start >= second.Length)
		 {
			throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844171699));
		 }
		 
		 int firstIndex;
		 int limit = System.Math.Min(first.Length, second.Length) - start;
		 int offset = 1;
		 int firstLength = first.Length;
		 int secondLength = second.Length;
		 for (; offset <= limit; offset++)
		 {
			firstIndex = firstLength - offset;
			int secondIndex = secondLength - offset;
			if (firstIndex < start || secondIndex < start || first[firstIndex] != second[secondIndex])
			{
			   break;
			}
		 }
		 
		 // Offset 1 here means even the last characters differed.
		 if (offset == 1)
		 {
			return string.Empty;
		 }

		 return first.Substring(first.Length - (offset - 1));
	 }

	 
	 /// <summary>
	 /// Has no start bound; a builder that is a suffix of the other is returned whole.
	 /// </summary>
	 public static string CommonSuffix(System.Text.StringBuilder first, System.Text.StringBuilder second)
	 {
		 int length = System.Math.Min(first.Length, second.Length);
		 int offset = 1;
		 int firstIndex;
		 int firstLength = first.Length;
		 int secondLength = second.Length;
		 for (; offset <= length; offset++)
		 {
			firstIndex = firstLength - offset;
			if (first[firstIndex] != second[secondLength - offset])
			{
			   break;
			}
		 }
		 
		 return first.ToString(first.Length - (offset - 1), offset - 1);
	 }

	 
	 /// <summary>
	 /// Concatenates the text of every operation except insertions, in list order;
	 /// TextWithoutDeletions mirrors this for deletions.
	 /// </summary>
	 public static string TextWithoutInsertions(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations)
	 {
		 System.Text.StringBuilder text = new System.Text.StringBuilder();

		 foreach (DraneZo.Comparison.DiffOperation operation in operations)
		 {
			if (operation.Operation == DraneZo.Comparison.Operation.Insert)
			{
				continue;
			}

			text.Append(operation.Text);
		 }

		 return text.ToString();
	 }

	 
	 public static string TextWithoutDeletions(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations)
	 {
		 System.Text.StringBuilder text = new System.Text.StringBuilder();

		 foreach (DraneZo.Comparison.DiffOperation operation in operations)
		 {
			if (operation.Operation == DraneZo.Comparison.Operation.Delete)
			{
				continue;
			}

			text.Append(operation.Text);
		 }

		 return text.ToString();
	 }
}
