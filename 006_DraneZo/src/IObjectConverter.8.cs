/// <summary>
/// Converter with one Convert overload per input type. The compiler picks the overload from each
/// argument's static type, and every overload returns an object.
/// </summary>
internal interface IObjectConverter
{
    object Convert(hzn value);
    object Convert(sly value);
    object Convert(mwm value);
    object Convert(mhh value);
    object Convert(bah value);
    object Convert(rbi value);
    object Convert(awb value);
    object Convert(ote value);
    object Convert(ybm value);
    object Convert(qe value);
    object Convert(kqg value);
    object Convert(hvj value);
    object Convert(vff value);
}
