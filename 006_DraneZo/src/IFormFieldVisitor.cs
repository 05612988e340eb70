/// <summary>
/// Accept and Detach pair, each taking an IMessageSink.
/// </summary>
internal interface IFormFieldVisitor

{

	public abstract void Accept(IMessageSink sink);

	public abstract void Detach(IMessageSink sink);
}
