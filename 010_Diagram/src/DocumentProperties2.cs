/// <summary>
/// A SectionNode that writes document summary fields through a StringTableWriter. It also carries
/// its own title, author, dates and related strings in plain getter/setter pairs.
/// </summary>
internal sealed class DocumentProperties2 : SectionNode {
  #region 構築

  public DocumentProperties2(BlockContext e) : base(e) {
  }

  #endregion
  #region オーバーライド

  /// <summary>
  /// The order of calls matters: the row and the entry open the section, mow precedes the fields,
  /// and mox followed by WriteEnd closes it.
  /// </summary>
  public override void Write(StringTableWriter e) {
    e.mos(GetRow());
    e.AddEntry(this);
    e.mow();

    RecordInfo info;
    // The written values come from the record returned by sheet.sxq(), not from this object's own
    // fields, so setting Title here does not change the output.
    info = sheet.sxq();
    e.mot(StringTable.GetString2(-231356812), info.GetAuthor());
    e.mot(StringTable.GetString2(-231356855), info.GetKeywords());
    e.mot(StringTable.GetString2(-231356833), info.GetSubject());
    e.mot(StringTable.GetString2(-231356882), info.GetManager());
    e.mot(StringTable.GetString2(-231356866), info.GetCompany());
    e.mot(StringTable.GetString2(-231356915), info.GetTitle());

    // The two date-like values use mos instead of mot.
    e.mos(StringTable.GetString2(-231356899), info.GetModified());
    e.mos(StringTable.GetString2(-231356695), info.GetPrinted());
    e.mox();
    e.WriteEnd();
  }

  public string Title() {
    return title;
  }

  public void Title(string e) {
    title = e;
  }

  public string Subject() {
    return subject;
  }

  public void Subject(string e) {
    subject = e;
  }

  public string Author() {
    return author;
  }

  public void Author(string e) {
    author = e;
  }

  public string Keywords() {
    return keywords;
  }

  public void Keywords(string e) {
    keywords = e;
  }

  public System.DateTime CreatedDate() {
    return createdDate;
  }

  public void CreatedDate(System.DateTime e) {
    createdDate = e;
  }

  public System.DateTime ModifiedDate() {
    return modifiedDate;
  }

  public void ModifiedDate(System.DateTime e) {
    modifiedDate = e;
  }

  internal string Template() {
    return template;
  }

  internal void Template(string e) {
    template = e;
  }

  internal string LastAuthor() {
    return lastAuthor;
  }

  internal void LastAuthor(string e) {
    lastAuthor = e;
  }
  #endregion

  /// <summary>
  /// These fields are set only through the accessor pairs; Write never reads them.
  /// </summary>
  private string title;

  private string subject;

  private string author;

  private string keywords;

  private string template;

  private string lastAuthor;

  private System.DateTime createdDate;

  private System.DateTime modifiedDate;

  private readonly System.Collections.ArrayList items = new System.Collections.ArrayList();
}
