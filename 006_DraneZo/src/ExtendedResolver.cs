/// <summary>
/// scu extension that returns an IDomImplementation for a given tfa.
/// </summary>
internal interface ExtendedResolver : scu
{
	IDomImplementation GetImplementation(tfa p0);
}
