/// <summary>
/// Provides eight shared handler instances, each of a different type, and a protected table of
/// eight decoded names for derived classes. All of them are created once, in the static
/// constructor, before any static member is first used.
/// </summary>
internal class CommandBase2 : Signature2
{
	public static readonly CommandBase2 PrimaryHandler;

	public static readonly CommandBase2 SecondaryHandler;

	public static readonly CommandBase2 TertiaryHandler;

	public static readonly CommandBase2 QuaternaryHandler;

	public static readonly CommandBase2 SenaryHandler;

	public static readonly CommandBase2 SeptenaryHandler;

	public static readonly CommandBase2 OctonaryHandler;

	public static readonly CommandBase2 NonaryHandler;

	protected static readonly string[] KnownNames;

	static CommandBase2()
	{
		PrimaryHandler = new LabelProvider();
		SecondaryHandler = new DefaultLabelProvider();
		TertiaryHandler = new DefaultNameProvider5();
		QuaternaryHandler = new FilterTypeName();
		SenaryHandler = new DisplayNamed();
		SeptenaryHandler = new TitleProvider2();
		OctonaryHandler = new PageFormatName();
		NonaryHandler = new KindNameProvider();
		// The names are decoded at type initialization, so derived code that reads KnownNames
		// finds them already filled, in the order listed here.
		KnownNames = new string[]
		{
			StringDecoder2.GetString(1580727652),
			StringDecoder2.GetString(1580928120),
			StringDecoder2.GetString(1579320704),
			StringDecoder2.GetString(1580251155),
			StringDecoder2.GetString(1579320724),
			StringDecoder2.GetString(1579320750),
			StringDecoder2.GetString(1579320739),
			StringDecoder2.GetString(1579320753)
		};
	}
}
