/// <summary>
/// Visitor with one Visit overload for each of five element kinds: heading, figure, caption,
/// formula and quote.
/// </summary>
internal interface IElementSink
    {
        void Visit(HeadingElement element);

        void Visit(FigureElement element);

        void Visit(CaptionElement element);

        void Visit(FormulaElement element);

        void Visit(QuoteElement element);
    }
