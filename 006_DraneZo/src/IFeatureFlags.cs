/*
 * Reports four boolean states, a name and a value, and can open a Stream.
 */
using DraneZo;

internal interface IFeatureFlags
{
	bool IsEnabled();
	bool IsSupported();
	bool IsReadOnly();
	bool IsDefault();
	object GetValue();
	string GetName();
	System.IO.Stream OpenStream();
}
