namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Summary description for Gradient.
	/// </summary>
	internal abstract class Gradient
    {
		/// <summary>
		/// Receives the record's whole vertex array. Subclasses hold indexes into it.
		/// </summary>
		internal abstract void Play(TriVertex[] array);
    }
}
