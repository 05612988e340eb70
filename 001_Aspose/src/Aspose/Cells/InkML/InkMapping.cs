/*
 * Stores the data of a mapping element: an id, a type that starts as "unknown", a mapping
 * reference, optional table and affine parts and two lists, with no resolving logic of its own.
 */
using System.Collections;

namespace Aspose.Cells.InkML
{
	/// <summary>
	/// Saves a mapping.
	/// </summary>
	internal class InkMapping : BaseInk
	{
		internal string _id = "";
		internal string _type = "unknown";
		internal string _mappingRef = "";
        internal ArrayList bindList = new ArrayList();

		internal InkTable Table = null;
		internal InkAffine Affine = null;
		internal ArrayList mappingList = new ArrayList();

		internal InkMapping() : base(InkElementType.Mapping)
		{
		}

		internal InkMapping(InkContext curContext) : base(InkElementType.Mapping, curContext)
		{
		}
	}

}
