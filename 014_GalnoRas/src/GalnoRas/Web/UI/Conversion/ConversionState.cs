/*
 * Conversion states with spaced codes 0, 10, 30, 40 and 50; NotBegan, at zero, is the default.
 */
namespace Galnoras.Web.UI.Conversion
{
#region Conversion state class

    /// <summary>
    /// Conversion state.
    /// </summary>
	public enum ConversionState
	{
		NotBegan = 0,
		InProgress = 10,
		Completed = 30,
		Failed = 40,
		CompletedWithErrors = 50
	}

#endregion
}
