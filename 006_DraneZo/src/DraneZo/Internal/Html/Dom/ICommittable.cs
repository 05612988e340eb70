/*
 * Single-method contract with a parameterless Commit that returns nothing.
 */
using System.Drawing.Drawing2D;

namespace DraneZo.Internal.Html.Dom
{
	internal interface ICommittable
    {
		void Commit();
	}
}
