/// <summary>
/// Produces a list of geometry states from a measurement input.
/// </summary>
internal interface IGeometrySource
{
	System.Collections.Generic.List<IGeometryState> GetItems(MeasureInput input);
}
