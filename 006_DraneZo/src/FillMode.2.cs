/// <summary>
/// Two fill modes with explicit values 1 and 2, so default zero matches neither.
/// </summary>
internal enum FillMode : int { Alternate = 1, Winding = 2, }
