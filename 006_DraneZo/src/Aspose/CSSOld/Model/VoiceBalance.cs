namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists voice balance: Left, Center, Right at 0 to 2, then relative Leftwards and Rightwards.
    /// </summary>
    internal enum VoiceBalance
    {
        Left,
        Center,
        Right,
        Leftwards,
        Rightwards,
    }
}
