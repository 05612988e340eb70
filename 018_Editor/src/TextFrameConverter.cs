/*
 * Converts a slide text frame into a FragmentElement prepended to parent. Its paragraphs are
 * formatted by TextFormatter.ApplyToParagraphs, and its frame settings become CSS declarations.
 * Anchoring goes into the caller's shape declarations. Wrapping, margins, width and any
 * counter-rotation go into a new block, registered in the stylesheet under a generated class name.
 */
using System;
using Aspose.Slides;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class TextFrameConverter
{
	internal static void ConvertTextFrame(ITextFrame textFrame, Element3 parent, CssStylesheet stylesheet, DeclarationCollection shapeDeclarations, bool keepTextRotated)
	{
		// parent and stylesheet are checked before textFrame, so a null parent throws even when
		// there is no frame. A null frame then returns without changing anything.
		if (parent == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069183633), StringResolver.Resolve(-1069181779));
		}
		if (stylesheet == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069183644), StringResolver.Resolve(-1069181854));
		}
		if (textFrame == null)
		{
			return;
		}
		FragmentElement fragment = parent.PrependElement<FragmentElement>(new FragmentElement());
		TextFormatter.ApplyToParagraphs(textFrame.Paragraphs, fragment, stylesheet);
		ITextFrameFormatEffectiveData format = textFrame.TextFrameFormat.GetEffective();
		// AddAnchoring writes into shapeDeclarations, which is used without a null check. The same
		// collection is read just below for its transform.
		AddAnchoring(shapeDeclarations, format);
		DeclarationCollection declarations = new DeclarationCollection();
		// Each DefaultValueWrapper in the shape's transform adds a rotation on the fragment with
		// the angle negated, so 30 deg becomes -30 deg. When keepTextRotated is set, no rotation
		// is added.
		if (!keepTextRotated)
		{
			TransformValue transform = shapeDeclarations.GetDeclaration<TransformValue>();
			if (transform != null)
			{
				foreach (ITransformFunction function in transform.GetItems())
				{
					if (function is DefaultValueWrapper)
					{
						DefaultValueWrapper rotation = (DefaultValueWrapper)function;
						declarations.Contains2(new TransformValue(new DefaultValueWrapper(Angle.FromFloat(rotation.Unwrap().GetNumber() * -1f, Angle.Unit.Deg))));
					}
				}
			}
		}
		declarations.Contains2(format.WrapText ? WordWrapValue.ModeOne : WordWrapValue.ModeZero);
		// The four frame margins are taken as point values.
		MarginStyle margin = new MarginStyle(MarginTop.FromLength(Length.FromValueWithUnit(format.MarginTop, Length.Unit.Pt)), MarginRightValue.FromLength(Length.FromValueWithUnit(format.MarginRight, Length.Unit.Pt)), MarginBottomValue.FromLength(Length.FromValueWithUnit(format.MarginBottom, Length.Unit.Pt)), MarginLeft.FromLength(Length.FromValueWithUnit(format.MarginLeft, Length.Unit.Pt)));
		declarations.Contains2(margin);
		declarations.Contains2(CssWidth.FromLength(Length.OneHundredPercents));
		// The generated name goes both into the fragment's class list and into the IdSelector of
		// the new block.
		string className = NameGenerator.GenerateName(fragment);
		fragment.GetAttributes().Add(new CssClassList(className, false));
		stylesheet.Add(new StyleBlock(new IdSelector(className), declarations));
	}

	/// <summary>
	/// Always adds DisplayValue.Ellipsis, then one anchor value. Center, Bottom and Top map to
	/// Center, FlexEnd and FlexStart with OverflowSafety.None, and Justified maps to Stretch. Other
	/// anchoring types add nothing more.
	/// </summary>
	private static void AddAnchoring(IOptionList declarations, ITextFrameFormatEffectiveData format)
	{
		declarations.Contains2(DisplayValue.Ellipsis);
		switch (format.AnchoringType)
		{
		case TextAnchorType.Center:
			declarations.Contains2(AnchorValue.Create(OverflowSafety.None, AlignItems.Center));
			break;
		case TextAnchorType.Bottom:
			declarations.Contains2(AnchorValue.Create(OverflowSafety.None, AlignItems.FlexEnd));
			break;
		case TextAnchorType.Top:
			declarations.Contains2(AnchorValue.Create(OverflowSafety.None, AlignItems.FlexStart));
			break;
		case TextAnchorType.Justified:
			declarations.Contains2(AnchorValue.Stretch);
			break;
		}
	}
}
