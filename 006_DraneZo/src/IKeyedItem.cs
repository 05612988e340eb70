/// <summary>
/// Item that exposes an object key and redeclares Equals over an object.
/// </summary>
internal interface IKeyedItem

{
	object GetKey();

	bool Equals(object other);

}
