/// <summary>
/// Three baseline positions with explicit values 0 to 2; Subscript is 0, so default(BaselineShift)
/// is Subscript, not Regular.
/// </summary>
internal enum BaselineShift : int {
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
