/*
 * Enumerates only the TextParagraph entries of a FontSettingCollection and skips every other run
 * type.
 */
using System;
using System.Collections;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// TextParagraphEnumerator
	/// </summary>
	internal class TextParagraphEnumerator : IEnumerator
	{
		/// <summary>
		/// TextRun
		/// </summary>
		FontSettingCollection runs;
		int index = -1;

		/// <summary>
		/// Create a new TextParagraphEnumerator
		/// </summary>
		/// <param name="runs">TextRun</param>
		internal TextParagraphEnumerator(FontSettingCollection runs)
		{
			this.runs = runs;
		}

		public object Current
		{
			get
			{
				return runs[index];
			}
		}

		/// <returns>bool</returns>
		public bool MoveNext()
		{
			// Stepping past the last match first keeps the same paragraph from being returned
			// twice. After the end, index stays at Count. Reset sets it back to -1, so the next
			// scan restarts at item 0.
			index++;

			for (; index < runs.Count; index++)
			{
				if (runs[index].Type == TextNodeType.TextParagraph)
				{
					return true;
				}
			}

			return false;

		}

		public void Reset()
		{
			index = -1;
		}
	}
}
