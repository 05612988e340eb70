/// <summary>
/// Returns a pair made of an IStreamTransform first and an IBinaryCipher second.
/// </summary>
internal interface IPairSource2 {
    IStreamTransform GetFirst();
    IBinaryCipher GetSecond();
}
