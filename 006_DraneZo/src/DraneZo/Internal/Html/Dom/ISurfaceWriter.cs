/*
 * Writes through an ITreeVisitor passed in by the caller.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface ISurfaceWriter
	{
		void Write(ITreeVisitor visitor);
	}
}
