/*
 * Abstract unit of work: subclasses implement Execute, and Validate does nothing unless
 * overridden.
 */
using Aspose.Diagram;

internal abstract class Operation
{
	// Constructors
	public Operation() {}

	// Functions
	[ConditionalWrite(true)]
	public abstract void Execute();

	[ConditionalWrite(true)]
	public virtual void Validate() {}
}
