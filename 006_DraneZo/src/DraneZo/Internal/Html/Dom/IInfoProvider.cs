/*
 * Single accessor returning an olf value; nothing else is declared.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IInfoProvider
	{
		olf GetInfo();
	}
}
