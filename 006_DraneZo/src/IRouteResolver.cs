/// <summary>
/// Resolves a single unit value into a list of measurements.
/// </summary>
internal interface IRouteResolver {
    System.Collections.Generic.List<IMeasurement> Resolve(UnitValue value);
}
