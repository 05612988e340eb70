/// <summary>
/// Single handler method that receives an IWriter and returns nothing.
/// </summary>
internal interface ISaqHandler
{
	void Handle(IWriter writer);
}
