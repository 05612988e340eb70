/// <summary>
/// Adjusts, offsets and aligns attribute sources, with a force flag on Adjust, and flushes.
/// </summary>
internal interface ISizeAdjuster {
  void Adjust ( IAttributeSource2 source, bool force ) ; 
  void Offset      ( IAttributeSource2 source                 ) ; 
  void Align     (  IAttributeSource2 source                 ) ; 
  void Flush       (                        ) ; 
}
