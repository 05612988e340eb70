/// <summary>
/// Resolves a format at an integer position from a starting format, context and call info.
/// </summary>
internal interface IFormatResolver {
  IFormat ResolveAt ( int position, IFormat format, IFormatContext context, CallInfo callInfo) ; 
}
