namespace DraneZo;

/// <summary>
/// Class describing specific parameters of CDR loading.
/// </summary>
public class CdrLoadOptions : LoadOptions
{
	internal bool applyDefaults = true;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:DraneZo.CdrLoadOptions" /> class.
	/// </summary>
	public CdrLoadOptions()
	{
		// The format is fixed here, and this class offers no way to change it.
		loadFormat = DraneZo.LoadFormat.CDR;
	}
}
