/// <summary>
/// Visitor with enter, exit and completion callbacks; the shared Null instance implements all three
/// as no-ops, for callers that need a visitor that does nothing.
/// </summary>
internal abstract class VisitorBase
{
	public abstract void Enter(TokenKind6 kind, Argument argument);

	public abstract void Exit(TokenKind6 kind, Argument argument);

	public abstract void Complete(Argument argument);

	private sealed class NullVisitor : VisitorBase
	{
		public override void Enter(TokenKind6 kind, Argument argument)
		{
		}

		public override void Exit(TokenKind6 kind, Argument argument)
		{
		}

		public override void Complete(Argument argument)
		{
		}
	}

	public static readonly VisitorBase Null = new NullVisitor();
}
