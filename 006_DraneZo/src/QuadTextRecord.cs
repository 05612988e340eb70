/// <summary>
/// Holds four separate strings, each read and written through its own getter and setter; nothing is
/// checked or defaulted, so unset ones stay null.
/// </summary>
internal sealed class QuadTextRecord
{
    private string firstText;
    private string secondText;
    private string thirdText;
    private string fourthText;

    public string GetFirstText() { return firstText; }

    public void SetFirstText(string value) { firstText = value; }

    public string GetSecondText() { return secondText; }

    public void SetSecondText(string value) { secondText = value; }

    public string GetThirdText() { return thirdText; }

    public void SetThirdText(string value) { thirdText = value; }

    public string GetFourthText() { return fourthText; }

    public void SetFourthText(string value) { fourthText = value; }
}
