/*
 * Inserts a styled banner at the start of a document. A FragmentElement is prepended through the
 * document's style factory and receives three text elements. A StyleBlock is added to the given
 * stylesheet for the container, the title and the subtitle. Each of these elements is tied to its
 * block by writing an IdSelector's id into the element's class list attribute. A further block
 * combines the container selector with a second identifier through a TermSequence. Both arguments
 * are used without null checks.
 */
using System.Drawing;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class EvaluationBannerBuilder
{
	internal static void AddBanner(HtmlCssDocument document, CssStylesheet stylesheet)
	{
		FragmentElement container = new FragmentElement();
		document.GetStyleFactory().Prepend<FragmentElement>(container);
		// The selector object is kept so the same id feeds both the element's attribute and the
		// stylesheet block.
		IdSelector containerSelector = new IdSelector(StringResolver.Resolve(-1069195019));
		AttributeSet containerAttributes = container.GetAttributes().GetClassList();
		containerAttributes.SetValue(containerSelector.GetId());
		DeclarationCollection containerDeclarations = new DeclarationCollection();
		StyleBlock containerBlock = new StyleBlock(containerSelector, containerDeclarations);
		stylesheet.Add(containerBlock);
		// Container box: 20pt padding and 22pt text, red background with white text, a 15pt bottom
		// margin, and auto left and right margins around a 75% width.
		containerDeclarations.Add(PaddingValue.FromLength(Length.FromValueWithUnit(20, Length.Unit.Pt)));
		containerDeclarations.Add(FontSize.FromLength(Length.FromValueWithUnit(22, Length.Unit.Pt)));
		containerDeclarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(Color.Red)));
		containerDeclarations.Add(new ColorValue(Color.White));
		containerDeclarations.Add(MarginBottomValue.FromLength(Length.FromValueWithUnit(15, Length.Unit.Pt)));
		containerDeclarations.Add(MarginLeft.Auto);
		containerDeclarations.Add(MarginRightValue.Auto);
		containerDeclarations.Add(CssWidth.FromLength(Length.FromValueWithUnit(75, Length.Unit.Percent)));
		Identifier2 linkSelector = new Identifier2(StringResolver.Resolve(-1069195135));
		TermSequence nestedSelector = new TermSequence(new ValueList2(containerSelector, linkSelector));
		DeclarationCollection linkDeclarations = new DeclarationCollection();
		StyleBlock linkBlock = new StyleBlock(nestedSelector, linkDeclarations);
		stylesheet.Add(linkBlock);
		// These declarations reverse the container colours: red text on a white background.
		linkDeclarations.Add(new ColorValue(Color.Red));
		linkDeclarations.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(Color.White)));
		// The title's text and id come from StringResolver. Its block makes it bold at 40pt with a
		// 50% line height, and adds PrimitiveKind.Level2.
		TextElement2 title = container.PrependElement<TextElement2>(new TextElement2(StringResolver.Resolve(-1069195107)));
		IdSelector titleSelector = new IdSelector(StringResolver.Resolve(-1069195089));
		AttributeSet titleAttributes = title.GetAttributes().GetClassList();
		titleAttributes.SetValue(titleSelector.GetId());
		DeclarationCollection titleDeclarations = new DeclarationCollection();
		StyleBlock titleBlock = new StyleBlock(titleSelector, titleDeclarations);
		stylesheet.Add(titleBlock);
		titleDeclarations.Add(FontWeight.Bold);
		titleDeclarations.Add(PrimitiveKind.Level2);
		titleDeclarations.Add(FontSize.FromLength(Length.FromValueWithUnit(40, Length.Unit.Pt)));
		titleDeclarations.Add(LineHeightValue.FromLength(Length.FromValueWithUnit(50, Length.Unit.Percent)));
		// The subtitle follows the same pattern as the title, styled bold at 24pt.
		TextElement2 subtitle = container.PrependElement<TextElement2>(new TextElement2(StringResolver.Resolve(-1069195077)));
		IdSelector subtitleSelector = new IdSelector(StringResolver.Resolve(-1069195189));
		AttributeSet subtitleAttributes = subtitle.GetAttributes().GetClassList();
		subtitleAttributes.SetValue(subtitleSelector.GetId());
		DeclarationCollection subtitleDeclarations = new DeclarationCollection();
		StyleBlock subtitleBlock = new StyleBlock(subtitleSelector, subtitleDeclarations);
		stylesheet.Add(subtitleBlock);
		subtitleDeclarations.Add(FontWeight.Bold);
		subtitleDeclarations.Add(FontSize.FromLength(Length.FromValueWithUnit(24, Length.Unit.Pt)));
		container.PrependElement<TextElement2>(new TextElement2(DefaultFormat.GetInstance2().CopyrightNotice()));
	}
}
