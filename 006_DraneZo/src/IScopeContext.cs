/*
 * Context with a key, int-indexed slot access, a capacity, and Lookup and Bind calls taking
 * ISource values.
 */
#nullable disable
internal interface IScopeContext
{
  alw GetContext();

  void SetContext(IPlotSink p0);

  string GetKey();

  ParsedValue Lookup(ISource p0);

  void Bind(ISource p0);

  int GetCapacity();

  jjg GetSlot(int p0);
}
