/*
 * Declares an attribute that carries no data and defines no behavior.
 */
using System;

namespace Aspose.Cells
{
	internal class PyIsNotConceptualAttribute : Attribute
	{
        public PyIsNotConceptualAttribute()
            : base()
        {
        }

	}
}
