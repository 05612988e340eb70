/// <summary>
/// Maps one double value to another double value.
/// </summary>
interface IScaler {
    double Scale(double value);
}
