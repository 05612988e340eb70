/*
 * An abstract operator that handles a render state in three fixed steps. Subclasses supply
 * BuildResult and LoadResource, and may override GetResources to change the handler that runs in
 * the middle step.
 */
using System.Runtime.InteropServices;

[ComVisible(true), Provider(ProviderKind.Internal)]
internal abstract class ContentVisitor : OperatorBase
{
	private readonly OperationHandler postHandler;
	private readonly OperationHandler preHandler;
	private readonly ResourceCache resources;

	protected ContentVisitor(HandlerContext context, OperationHandler preHandler, ResourceCache resources, OperationHandler postHandler) : base(context)
	{
		this.preHandler = preHandler;
		this.resources = resources;
		this.postHandler = postHandler;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetName()
	{
		return StringDecoder.Decode(-1297960645);
	}

	/// <summary>
	/// The order is fixed: pre-handler, then the resource handler, then the post-handler, all on
	/// the same state object.
	/// </summary>
	protected override void ProcessOperation(RenderState state)
	{
		this.preHandler.Handle(state);
		this.GetResources().Handle(state);
		this.postHandler.Handle(state);
	}

	public abstract RenderResult BuildResult();

	public abstract T LoadResource<T>(string[] keys) where T : RenderResult;

	/// <summary>
	/// The base returns the cache passed to the constructor; an override replaces the middle step
	/// of ProcessOperation.
	/// </summary>
	protected virtual ResourceCache GetResources()
	{
		return this.resources;
	}
}
