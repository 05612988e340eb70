/// <summary>
/// Single Clone method mapping one ErrorRaiser to another.
/// </summary>
internal interface IDeepCopyable
{
	ErrorRaiser Clone(ErrorRaiser disposition);
}
