/// <summary>
/// Exposes an underlying handle object and an equality test against another object.
/// </summary>
internal interface IEqualityHolder {
	object GetHandle();
	bool Equals(object other);
}
