/// <summary>
/// Builds a transform state from a state stack and a render context.
/// </summary>
internal interface IAppearanceBuilder { ITransformState BuildAppearance(IStateStack stack, IRenderContext context); }
