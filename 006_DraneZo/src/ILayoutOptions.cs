/// <summary>
/// Layout options with a read-only id and name, float values for four edges plus header, footer,
/// gutter and spacing, each with a getter and setter, and an enabled flag. WithWidth returns an
/// ILayoutOptions rather than void, so it may hand back this instance or another one.
/// </summary>
internal interface ILayoutOptions
{
    ILayoutOptions WithWidth(float width);

    int GetId();

    string GetName();

    float GetTop();

    void SetTop(float value);

    float GetRight();

    void SetRight(float value);

    float GetBottom();

    void SetBottom(float value);

    float GetLeft();

    void SetLeft(float value);

    float GetHeader();

    void SetHeader(float value);

    float GetFooter();

    void SetFooter(float value);

    float GetGutter();

    void SetGutter(float value);

    float GetSpacing();

    void SetSpacing(float value);

    bool IsEnabled();

    void SetEnabled(bool enabled);
}
