using System.Collections.Generic;

internal interface IMapConsumer
{
    /// <summary>
    /// Both overloads take reference-typed dictionaries, so a bare null argument will not compile
    /// because the call is ambiguous.
    /// </summary>
    void Consume(Dictionary<int, ITokenPair> map);

    void Consume(Dictionary<int, ITokenized> map);
}
