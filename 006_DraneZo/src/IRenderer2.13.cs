/// <summary>
/// Rendering takes the session object returned by BeginRender, and each Render overload receives it
/// with a graphics context, a cancellation token, and an array of nodes or documents.
/// </summary>
internal interface IRenderer2 {
	System.IDisposable BeginRender();
	void Render(System.IDisposable session, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, NodeRef[] nodes);
	/// <summary>
	/// Adds a clip switch before the token.
	/// </summary>
	void Render(System.IDisposable session, IGraphicsContext2 context, bool clip, System.Threading.CancellationToken cancellationToken, NodeRef[] nodes);
	void Render(System.IDisposable session, IGraphicsContext2 context, System.Threading.CancellationToken cancellationToken, DomDocument[] documents);
}
