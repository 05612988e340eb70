/// <summary>
/// Takes two fonts in Init, and exposes a bool check and an IContentWriter.
/// </summary>
internal interface IFontSwap
{
    void Init(DraneZo.Text.Font font, DraneZo.Text.Font key);

    bool CheckInstance();

    IContentWriter GetOrder();
}
