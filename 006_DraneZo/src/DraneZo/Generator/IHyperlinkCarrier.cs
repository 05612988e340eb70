namespace DraneZo.Generator
{
	/// <summary>
	/// Interface used to notify Hyperlink creator, that hyperlink which has been created for the given object should be assigned to the object.
	/// </summary>
    internal interface IHyperlinkCarrier
    {
		/// <summary>
		/// Used to pass a hyperlink to object the method is called by
		/// </summary>
		/// <returns>Hyperlink for object the method is called by</returns>
        Hyperlink GetHostedHyperlink();
    }
}
