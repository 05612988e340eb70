/// <summary>
/// Single-method contract whose ComputeHash returns an integer hash.
/// </summary>
internal interface ICounter4 {
    int ComputeHash();
}
