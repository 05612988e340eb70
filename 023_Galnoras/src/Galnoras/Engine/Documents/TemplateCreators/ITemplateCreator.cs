/*
 * Actionable template creator exposing its Fields, Input document and Output document.
 */
namespace Galnoras.Engine.Documents.TemplateCreators
{
    public interface ITemplateCreator : IActionable
    {
        DocumentTemplateField[] Fields { get; }

        IDocument Input { get; }

        IDocument Output { get; }
    }
}
