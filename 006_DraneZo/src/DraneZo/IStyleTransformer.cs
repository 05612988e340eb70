namespace DraneZo
{
	internal interface IStyleTransformer
	{
		void Apply(Item p0);

		/// <summary>
		/// Takes a declaration and returns one; the result may or may not be the same instance.
		/// </summary>
		CssStyleDeclaration Transform(Element6 p0, CssStyleDeclaration p1);
	}
}
