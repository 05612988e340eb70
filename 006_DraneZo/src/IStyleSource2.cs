/// <summary>
/// Single-method source returning an stq style.
/// </summary>
internal interface IStyleSource2 {
    stq GetStyle();
}
