/// <summary>
/// Getters for metrics, layout kind, box, size and border, plus an emptiness test.
/// </summary>
internal interface IMetricsProvider3 {
  IMetrics GetMetrics () ; 
  MemberKind GetLayout () ; 
  IBox GetBox  () ; 
  bool IsEmpty () ; 
  ISize GetSize         () ; 
  IBorder GetBorder () ; 
}
