/// <summary>
/// Abstract base class of a writer whose element name is looked up by key.
/// </summary>
internal abstract class ShapeWriterBase : MaskEncoder
{

	/// <summary>
	/// Each subclass returns the key from which its element name is looked up, so one base serves
	/// many element kinds.
	/// </summary>
	internal abstract string GetNameKey();

	/// <summary>
	/// Constructor for <seealso cref="ShapeWriterBase"></seealso>.
	/// </summary>
	/// <param name="ctx">
	/// The context of the writer.</param>
	protected ShapeWriterBase(BlockContext ctx) : base(ctx)
	{
	}
}
