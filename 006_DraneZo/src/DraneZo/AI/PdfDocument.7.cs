/*
 * Pairs a Document with a name. Reading an empty name stores a normalized default, and the setter
 * ignores null or empty values.
 */
namespace DraneZo.AI
{
  public class PdfDocument
  {
    private string name;
    private Document document;

    public string Name
    {
      get
      {
        if (string.IsNullOrEmpty(this.name))
          this.name = DocumentNameHelper.Normalize(DocumentNameHelper.CreateDefault(this.name));
        return this.name;
      }
      set
      {
        if (string.IsNullOrEmpty(value))
          return;
        this.name = DocumentNameHelper.Normalize(value);
      }
    }

    public Document Document
    {
      get => this.document;
      set => this.document = value;
    }
  }
}
