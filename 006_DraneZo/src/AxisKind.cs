/// <summary>
/// Five axis identifiers, X through V, valued 0 to 4.
/// </summary>
internal enum AxisKind{X = 0,Y = 1,Z = 2,W = 3,V = 4}
