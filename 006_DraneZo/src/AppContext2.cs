/// <summary>
/// Process-wide singleton, created once by the static constructor, holding a replaceable
/// IGraphicsFactory that starts as ShapeFactory4's instance until SetSettings swaps it.
/// </summary>
internal sealed class AppContext2
{
	private static readonly AppContext2 instance;

	private IGraphicsFactory settings;

	static AppContext2()
	{
		instance = new AppContext2();
	}

	private AppContext2()
	{
		settings = ShapeFactory4.GetInstance();
	}

	public static AppContext2 GetInstance()
	{
		return instance;
	}

	public IGraphicsFactory GetSettings()
	{
		return settings;
	}

	public void SetSettings(IGraphicsFactory value)
	{
		settings = value;
	}
}
