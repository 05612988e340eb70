/// <summary>
/// An fdj that also returns its vector style info and its values as doubles.
/// </summary>
internal interface IVectorSource : fdj {
    IStyleNode GetVectorInfo();
    double[] GetValues();
}
