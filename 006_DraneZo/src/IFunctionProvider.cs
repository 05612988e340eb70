/// <summary>
/// Exposes a read-only Function property typed as plain object.
/// </summary>
internal interface IFunctionProvider {
    object Function {
        get;
    }

}
