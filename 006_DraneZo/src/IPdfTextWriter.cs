/// <summary>
/// Event sink of typed callbacks: each On method takes the sender followed by a fixed set of
/// strings, ints and flags. All of them except OnObject end with an ILocationInfo; OnEmpty carries
/// only that location, and OnObject carries only the sender. OnNamedPair and OnNamedValue have
/// identical parameters, so only the method name tells them apart.
/// </summary>
internal interface IPdfTextWriter : IEventSink
{
    void OnIntTriple(object sender, int first, int second, int third, ILocationInfo location);

    void OnEmpty(object sender, ILocationInfo location);

    void OnStringIntPair(object sender, string text, int first, int second, ILocationInfo location);

    void OnStringInt(object sender, string text, int value, ILocationInfo location);

    void OnStringIntFlags(object sender, string text, int value, bool firstFlag, bool secondFlag, ILocationInfo location);

    void OnStringPairFlags(object sender, string name, string value, int number, bool firstFlag, bool secondFlag, ILocationInfo location);

    void OnNamedPair(object sender, string name, string value, ILocationInfo location);

    void OnStringBool(object sender, string text, bool flag, ILocationInfo location);

    void OnString(object sender, string text, ILocationInfo location);

    void OnNamedValue(object sender, string name, string value, ILocationInfo location);

    void OnObject(object sender);
}
