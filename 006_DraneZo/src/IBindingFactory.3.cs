/*
 * Single factory method that returns an IRangeAccumulator from a hey value and an int.
 */
#nullable disable
internal interface IBindingFactory
{
  IRangeAccumulator CreateBinding(hey p0, int p1);
}
