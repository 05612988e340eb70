/*
 * Pairs a span of the base text (start and length) with the phonetic text in Value.
 */
namespace Aspose.Cells
{
	internal class PhoneticRun
	{	
		internal int StartIndex;

		internal int Length;

		internal string Value;
	}
}
