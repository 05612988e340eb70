/// <summary>
/// Abstract element base that keeps a title and three long positions named offset, start and end
/// behind plain get/set pairs, with no checks between them; each subclass supplies its identifier
/// string.
/// </summary>
abstract class MatroskaElement : BaseElement
{
   private string title;

   private long offset;

   private long start;

   private long end;

   public abstract string GetIdentifier();

   public string GetTitle() => title;

   public void SetTitle(string value) => this.title = value;

   public long GetOffset() => offset;

   public void SetOffset(long value) => this.offset = value;

   public long GetStart() => start;

   public void SetStart(long value) => this.start = value;

   public long GetEnd() => end;

   public void SetEnd(long value) => this.end = value;
}
