/// <summary>
/// Delegate that produces a tpj from an EmitContext and a sender object.
/// </summary>
delegate tpj ResolveHandler(EmitContext context, object sender);
