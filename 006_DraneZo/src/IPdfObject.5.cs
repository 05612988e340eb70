/// <summary>
/// Object built on IBoundsHolder. Font, colour, visibility and border each have a getter and a Set
/// method, Metrics can only be read, and Clone returns another IPdfObject.
/// </summary>
internal interface IPdfObject : IBoundsHolder
{
    global::ffl Font();

    void SetFont(
        global::ffl p0);

    global::sca Metrics();

    global::jq Color();

    void SetColor(global::jq p0);

    bool IsVisible();

    void SetVisible(bool p0);

    global::rzk Border();

    void SetBorder(global::rzk p0);

    global::IPdfObject Clone(
        );
}
