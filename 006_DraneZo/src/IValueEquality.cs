/// <summary>
/// Contract that supplies a hash value and a test of equality against any object.
/// </summary>
internal interface IValueEquality
{
	object GetHashValue();

	bool Equals(object other);
}
