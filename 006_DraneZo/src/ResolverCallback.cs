/// <summary>
/// Delegate that returns a ValueDefinition for a name, given an EmitContext and a sender.
/// </summary>
delegate ValueDefinition ResolverCallback(EmitContext context, object sender, string name);
