internal interface IProvider4
{
	/// <summary>
	/// The interface has a single getter and no setter.
	/// </summary>
	IValueConverter GetProvider();
}
