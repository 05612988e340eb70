/// <summary>
/// Declares Clone and Equals(object); the inherited object.Equals already satisfies the Equals
/// member.
/// </summary>
internal interface IEquatableClone

{

	public abstract object Clone();

	public abstract bool Equals(object other);
}
