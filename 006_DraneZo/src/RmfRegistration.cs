/*
 * Registers nineteen decoded property names as read-write bindings for ImageElement5 under the
 * root type from FieldKindRegistry, each with the same ReadWrite access.
 */
using System;

internal sealed class RmfRegistration : PropertyBindingBase
{
	private static readonly Type RmfType;

	static RmfRegistration()
	{
		RmfType = typeof(ImageElement5);
	}

	public override void DefineInitialProperties()
	{
		Set(StringDecoder2.GetString(1580917783), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1581204589), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917792), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917966), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918539), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917977), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917994), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918008), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917917), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917934), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917944), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918598), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918637), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918552), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1581233182), AccessFlags.ReadWrite);
		// This name and the next two are the three keys that LsuRegistration registers. The two
		// after it also appear in the Abch, Fnl and Mak registrations, so they are common to every
		// registration here that defines properties.
		Set(StringDecoder2.GetString(1580698809), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580374556), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580917849), AccessFlags.ReadWrite);
		Set(StringDecoder2.GetString(1580918653), AccessFlags.ReadWrite);
	}

	public override Type ComponentType()
	{
		return RmfType;
	}

	protected override Type ParentType()
	{
		return FieldKindRegistry.RootType;
	}
}
