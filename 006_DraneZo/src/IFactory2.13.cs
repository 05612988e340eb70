/// <summary>
/// Create and CreateDefault both produce a vhk from an lvq.
/// </summary>
internal interface IFactory2
{
    global::vhk Create(
        global::lvq p0);

    global::vhk CreateDefault(
        global::lvq p0);
}
