using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PageSizeCommand : OperationSet
{
	/// <summary>
	/// Fixed size of 499 by 709 that Execute always applies.
	/// </summary>
	internal readonly System.Drawing.Size PageSize = new System.Drawing.Size(499, 709);

	public PageSizeCommand()
	{
	}

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info">serialize info.</param>
	/// <param name="context">serialize context.</param>
	public PageSizeCommand(SerializationInfo info, StreamingContext context)
	{
	}

	/// <summary>
	/// Gets the operation name.
	/// </summary>
	/// <returns>operation name.</returns>
	public override string GetOperationName()
	{
		return StringTable5.Lookup(-844986995);
	}

	/// <summary>
	/// Performs the operation.
	/// </summary>
	/// <param name="stack">evaluation stack.</param>
	/// <returns>always true.</returns>
	public override bool Execute(EvalStack stack)
	{
		this.ApplyViewportSize(stack, PageSize);
		return true;
	}
}
