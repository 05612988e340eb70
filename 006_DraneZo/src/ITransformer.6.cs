/// <summary>
/// Transforms one vbe into another vbe.
/// </summary>
internal interface ITransformer
{
	vbe Transform(vbe source);
}
