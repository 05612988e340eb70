/*
 * COM-visible contract reporting a product name, description, unsigned 16-bit code, enabled flag
 * and subscription.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level1)]
internal interface IComInfo
{
	string GetProductName();

	ISubscription GetSubscription();

	string GetDescription();

	ushort GetCode();

	bool IsEnabled();
}
