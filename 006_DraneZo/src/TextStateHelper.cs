internal static partial class TextStateHelper
{
	/// <summary>
	/// Merges text states in a fixed order. It starts with the element and each text ancestor found
	/// by FindTextAncestor, then the structure-type state of the topmost one reached, then the
	/// root's state. iTextElement2 tracks the last non-null element, which is the element itself
	/// when it has no text ancestor.
	/// </summary>
	internal static DraneZo.LogicalStructure.StructureTextState GetStructureTextState(DraneZo.LogicalStructure.ITextElement textElement)
	{
		DraneZo.LogicalStructure.StructureTextState structureTextState = new DraneZo.LogicalStructure.StructureTextState();
		DraneZo.LogicalStructure.ITextElement iTextElement = textElement;
		DraneZo.LogicalStructure.ITextElement iTextElement2 = textElement;
		while (iTextElement != null)
		{
			structureTextState.MergeFrom(iTextElement.StructureTextState);
			iTextElement = TaggedContentHelper.FindTextAncestor((object)iTextElement as DraneZo.LogicalStructure.Element);
			if (iTextElement != null)
			{
				iTextElement2 = iTextElement;
			}
		}
		// The as cast yields null when the topmost element is not a StructureElement.
		structureTextState.MergeFrom(GetElementTextState((object)iTextElement2 as DraneZo.LogicalStructure.StructureElement));
		structureTextState.MergeFrom(((object)textElement as DraneZo.LogicalStructure.Element).GetRoot().StructureTextState);
		return structureTextState;
	}

	internal static DraneZo.Text.TextState GetTextState(DraneZo.LogicalStructure.ITextElement textElement)
	{
		DraneZo.LogicalStructure.ITextElement textElement2 = textElement;
		// Converts the merged structure state into a plain TextState.
		return GetStructureTextState(textElement2).ToTextState();
	}

	internal static DraneZo.LogicalStructure.StructureTextState GetElementTextState(DraneZo.LogicalStructure.StructureElement structureElement)
	{
		DraneZo.LogicalStructure.StructureElement structureElement2 = structureElement;
		return GetElementTextState(structureElement2.StructureType);
	}

	/// <summary>
	/// Each call returns a new state, so callers may change it without affecting other callers.
	/// </summary>
	internal static DraneZo.LogicalStructure.StructureTextState CreateBlueUnderline()
	{
		return new DraneZo.LogicalStructure.StructureTextState
		{
			ForegroundColor = DraneZo.Color.Blue,
			Underline = true
		};
	}

	private static DraneZo.Text.Font LoadFont(string fontName)
	{
		// The name normalizer is tried first. Only when it finds nothing does FontLookup2.Find
		// run, with false. The resulting Font is always built with the flag true.
		FontFile3 fontFile = FontNameNormalizer.GetInstance().FindFont(fontName);
		if (fontFile == null)
		{
			fontFile = FontLookup2.Find(fontName, false).GetFontFile();
		}
		return new DraneZo.Text.Font(PdfObjectFactory.CreateFont(fontFile), true);
	}
}
