/// <summary>
/// Style holder with border, outline, opacity and visibility that can each be read and set. It also
/// adds layout elements singly or as a List, removes one element, and returns a LayerCollection.
/// </summary>
internal interface IStyleProperties

{
	BorderInfo GetBorder();

	void SetBorder(BorderInfo border);

	BorderInfo GetOutline();

	void SetOutline(BorderInfo outline);

	float GetOpacity();

	void SetOpacity(float opacity);

	bool IsVisible();

	void SetVisible(bool visible);

	void AddRange(System.Collections.Generic.List<LayoutElement> elements);

	void Add(LayoutElement element);

	LayerCollection GetLayers();

	void Remove(LayoutElement element);

}
