/*
 * EMF tag with id 68, version 1, and no fields of its own.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Base
{
	internal class AbortPath:EMFTag
	{
		public AbortPath():base(68, 1)
		{
		}
	}
}
