/// <summary>
/// Selector queries over content: select all, select first, match and Closest, plus loader lookup
/// and style sheet registration.
/// </summary>
internal interface IStringMapper {
	// Метаданные: Методы
	ElementCollection2 QuerySelectorAll(string p0, ContentItem p1);
	ContainerElement QuerySelector(string p0, ContentItem p1);
	bool Matches(string p0, ContainerElement p1);
	ContainerElement Closest(string p0, ContainerElement p1);
	IReadinessLoader GetLoader(ContainerElement p0);
	void AddStyleSheet(ICssStyleSheet p0, string p1);
}
