namespace DraneZo.InteractiveFeatures.Annotations
{
	/// <summary>
	/// Specifies annotation intent.
	/// </summary>
	public enum FreeTextIntent
	{
		/// <summary>
		/// Undefined intent.
		/// </summary>
		Undefined,
		/// <summary>
		/// FreeTextCallout (a callout created with the Text Box Tool). 
		/// The annotation’s apperance stream should draw a callout graphic with the tip of a line ending
		/// coinciding with the CL property of the annotation dictionary.
		/// </summary>
		FreeTextCallout,
		/// <summary>
		/// FreeTextTypeWriter (a plain text annotation). 
		/// The annotation’s appearance stream should show a plain text annotation, possibly with an orthogonal rectangle around it.
		/// </summary>
		FreeTextTypeWriter
	}
}
