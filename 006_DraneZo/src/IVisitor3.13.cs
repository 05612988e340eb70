/// <summary>
/// Visitor with one Visit overload per CSS rule node: style, media, import, font-face, page,
/// keyframes, keyframe, supports and namespace.
/// </summary>
internal interface IVisitor3
{
	void Visit(StyleRuleNode node);

	void Visit(MediaRuleNode node);

	void Visit(ImportRuleNode node);

	void Visit(FontFaceRuleNode node);

	void Visit(PageRuleNode node);

	void Visit(KeyframesRuleNode node);

	void Visit(KeyframeRuleNode node);

	void Visit(SupportsRuleNode node);

	void Visit(NamespaceRuleNode node);
}
