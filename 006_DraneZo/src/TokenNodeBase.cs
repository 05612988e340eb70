/// <summary>
/// Extends mkd and requires subclasses to accept a Group.
/// </summary>
internal abstract class TokenNodeBase : mkd
{
	internal abstract void Accept(Group group);
}
