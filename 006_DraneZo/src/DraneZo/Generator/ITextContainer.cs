namespace DraneZo.Generator
{
	/// <summary>
	/// Used to access API entities that contains children items with exposed font properties
	/// </summary>
    internal interface ITextContainer
    {
		/// <summary>
		/// Used to set new font name for all childrens which are containing text (direct or indirect through other children)
		/// </summary>
		/// <param name="newTextName">New text name to set</param>
        void SetTextNameForTextualChildren(string newTextName);
		/// <summary>
		/// Used to set new font size for all childrens which are containing text (direct or indirect through other children)
		/// </summary>
		/// <param name="newFontSize">New font size to set</param>
        void SetFontSizeForTextualChildren(float newFontSize);
    }
}
