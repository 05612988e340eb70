/// <summary>
/// Builds a font source from a boolean flag and a processor.
/// </summary>
internal interface IRunBuilder {
  FontSource2 Build ( bool     flag, IProcessor processor) ; 
}
