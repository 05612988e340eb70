/// <summary>
/// Returns a list of IGeometry entries for a given IState argument.
/// </summary>
internal interface IEntryProvider{System.Collections.Generic.List<IGeometry>GetEntries(IState documentAction);}
