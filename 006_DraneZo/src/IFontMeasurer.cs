/// <summary>
/// Measures or resolves a Notifier into a ggo value.
/// </summary>
internal interface IFontMeasurer {
    ggo Measure(Notifier notifier);
    ggo Resolve(Notifier notifier);
}
