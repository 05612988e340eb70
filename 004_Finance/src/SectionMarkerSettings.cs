/// <summary>
/// Holds settings and a marker character
/// </summary>
internal sealed class SectionMarkerSettings
{
	/// <summary>
	/// The settings
	/// </summary>
	private IKeyLookup settings;

	/// <summary>
	/// The marker character
	/// </summary>
	private char marker = '#';

	/// <summary>
	/// Initializes a new instance of the SectionMarkerSettings class
	/// </summary>
	public SectionMarkerSettings()
	{
	}

	/// <summary>
	/// Gets the settings
	/// </summary>	
	internal IKeyLookup Settings()
	{
		return this.settings;
	}
	
	/// <summary>
	/// Sets the settings
	/// </summary>
	/// <param name="value">The settings to set</param>
	internal void Settings(IKeyLookup value)
	{
		this.settings = value;
	}

	/// <summary>
	/// Gets the marker character
	/// </summary>
	internal char Marker()
	{
		return this.marker;
	}

	/// <summary>
	/// Sets the marker character
	/// </summary>
	/// <param name="value">The char to set</param>
	internal void Marker(char value)
	{
		this.marker = value;
	}
}
