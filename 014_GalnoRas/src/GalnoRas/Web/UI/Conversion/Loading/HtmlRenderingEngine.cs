namespace Galnoras.Web.UI.Conversion.Loading
{
#region HtmlRenderingEngine

    /// <summary>
    /// HTML rendering/loading engines.
    /// </summary>
	public enum HtmlRenderingEngine
	{
		/// <summary>
		/// Doc is 0, so a default HtmlRenderingEngine value is Doc.
		/// </summary>
		Doc = 0,
		Pdf = 1
	}
    
#endregion
}
