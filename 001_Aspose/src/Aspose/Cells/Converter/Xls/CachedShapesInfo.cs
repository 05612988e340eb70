/*
 * Holds a Dg reference together with an integer AdditionalCount.
 */
using System;
using Aspose.Cells.MsoDrawing;

namespace Aspose.Cells.Converter.Xls
{
	class CachedShapesInfo
	{
		internal Dg Dg;
		internal int AdditionalCount; }
}
