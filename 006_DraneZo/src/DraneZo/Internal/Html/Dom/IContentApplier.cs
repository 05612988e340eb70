/*
 * Visitor-style contract with one Apply overload per content type, eleven in all; the overload is
 * chosen at compile time from the argument's static type.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IContentApplier
	{
		void Apply(pzn content);
		void Apply(hmo content);
		void Apply(oas content);
		void Apply(qll content);
		void Apply(kzj content);
		void Apply(kri content);
		void Apply(iop content);
		void Apply(fjk content);
		void Apply(rrg content);
		void Apply(xko content);
		void Apply(zgn content);
	}
}
