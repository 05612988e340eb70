/// <summary>
/// Holds one boolean, read through GetValue and written through SetValue.
/// </summary>
internal interface IBooleanHolder
{
							bool GetValue();

							void SetValue(bool value);

}
