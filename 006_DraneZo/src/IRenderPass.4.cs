/// <summary>
/// Render pass that runs with a writer, options and context, and links to a next pass.
/// </summary>
internal interface IRenderPass {
  void Execute(IWriter2 writer, IOptions options, mmf context);
  IRenderPass GetNextPass();
}
