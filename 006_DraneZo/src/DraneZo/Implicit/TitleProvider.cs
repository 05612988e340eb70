/*
 * An export format whose override returns the fixed string "Datamatrix".
 */
namespace DraneZo.Implicit
{
	internal sealed class TitleProvider : ExportFormat2
	{
		public override string __nfbaf5ecad6242dc7b16da0df()
		{
			return "Datamatrix";
		}
	}
}
