/*
 * Three boolean get and set pairs for read-only, hidden and printed, each set independently.
 */
using System.Drawing.Drawing2D;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IFlagSet2
	{
		bool IsReadOnly();
		void SetReadOnly(bool readOnly);
		bool IsHidden();
		void SetHidden(bool hidden);
		bool IsPrinted();
		void SetPrinted(bool printed);
	}
}
