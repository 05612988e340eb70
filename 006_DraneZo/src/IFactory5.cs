/*
 * Builds resolvers, recorders and style sheet lists from element specs or DOM elements, and
 * exposes the form state, the writer and a document writer factory.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IFactory5
{
  IElementResolver Create(ElementSpec spec, ResolveOptions options);

  IRecorder CreateTool(DomElement element);

  IRecorder CreateTool(ElementSpec spec);

  IStyleSheetList CreateBuilder(ElementSpec spec);

  IFormState GetOptions();

  IWriter GetWriter();

  IDocumentWriterFactory GetResolver();
}
