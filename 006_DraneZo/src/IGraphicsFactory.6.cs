/// <summary>
/// Factory with two families of Create overloads: those ending in a name return gqv, and those
/// without a name return fly&lt;ysj&gt;. In each family the source is a ysj, ColorOptions or
/// string. A string source may add a base URI. ColorOptions and string sources may add a
/// SharedState. Every overload takes eyd settings and an lfw target.
/// </summary>
internal interface IGraphicsFactory
{
    gqv Create(ysj source, eyd settings, lfw target, string name);

    gqv Create(ColorOptions options, eyd settings, lfw target, string name);

    gqv Create(ColorOptions options, SharedState state, eyd settings, lfw target, string name);

    gqv Create(string source, eyd settings, lfw target, string name);

    gqv Create(string source, SharedState state, eyd settings, lfw target, string name);

    gqv Create(string source, string baseUri, eyd settings, lfw target, string name);

    gqv Create(string source, string baseUri, SharedState state, eyd settings, lfw target, string name);

    /// <summary>
    /// A bare null as the first argument is ambiguous between the ysj, ColorOptions and string
    /// forms, since string is sealed and relates to neither, so such a call needs a cast.
    /// </summary>
    fly<ysj> Create(ysj source, eyd settings, lfw target);

    fly<ysj> Create(ColorOptions options, eyd settings, lfw target);

    fly<ysj> Create(ColorOptions options, SharedState state, eyd settings, lfw target);

    fly<ysj> Create(string source, eyd settings, lfw target);

    fly<ysj> Create(string source, SharedState state, eyd settings, lfw target);

    fly<ysj> Create(string source, string baseUri, eyd settings, lfw target);

    fly<ysj> Create(string source, string baseUri, SharedState state, eyd settings, lfw target);
}
