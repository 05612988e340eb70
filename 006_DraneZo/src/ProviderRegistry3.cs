/// <summary>
/// Base type that exposes seven shared provider singletons, each an instance of a different
/// subclass created during this class's static initialization. It also holds a protected array of
/// seven decoded resource names for subclasses.
/// </summary>
class ProviderRegistry3 : Signature2
{
    public static readonly ProviderRegistry3 FirstProvider = new StringLabelProvider();
	public static readonly ProviderRegistry3 SecondProvider = new OfdFormatName();
	public static readonly ProviderRegistry3 ThirdProvider = new LabelProviderAlt();
	public static readonly ProviderRegistry3 FourthProvider = new DisplayName2();
	public static readonly ProviderRegistry3 FifthProvider = new NameProvider8();
	public static readonly ProviderRegistry3 SixthProvider = new DisplayNameProvider();
    public static readonly ProviderRegistry3 SeventhProvider = new wgn();
    
    protected static readonly string[] ResourceNames = {StringDecoder2.GetString(1580497591), StringDecoder2.GetString(1581166661), StringDecoder2.GetString(1581166686), StringDecoder2.GetString(1581227037), StringDecoder2.GetString(1580928147), StringDecoder2.GetString(1581218582), StringDecoder2.GetString(1581168514)};
}
