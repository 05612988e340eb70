/// <summary>
/// Processes node contexts and end contexts through two overloads of the same name.
/// </summary>
internal interface ISink
{
  void Process(NodeContext context);

  void Process(EndContext context);
}
