/// <summary>
/// Fluent contract: every method returns an IBuilder, so calls chain, and the font, name and size
/// steps take ITextNode arguments.
/// </summary>
internal interface IBuilder : IOptionsBuilder
{
    global::IBuilder WithFont(
        global::ITextNode p0);

    global::IBuilder Build();

    global::IBuilder WithName(
        global::ITextNode p0);

    global::IBuilder WithSize(
        global::ITextNode p0,
        global::IDataDictionary p1);
}
