namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists target positions, Above at 0 through Back at 3.
    /// </summary>
    internal enum TargetPosition
    {
        Above,
        Behind,
        Front,
        Back,
    }
}
