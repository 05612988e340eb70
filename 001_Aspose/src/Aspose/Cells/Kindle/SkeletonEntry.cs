/*
 * Groups a text index and text length with its fragment entries.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Kindle
{
	internal class SkeletonEntry
	{
		public uint TextIndex;

		public uint TextLength;

		public List<FragmentEntry> Fragments;
	}
}
