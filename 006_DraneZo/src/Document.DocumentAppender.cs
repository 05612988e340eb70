sealed internal partial class Document : ModelBase {
  sealed internal partial class DocumentAppender : Builders.Builder<Document> {
    /// <summary>
    /// Adds the text to Target and returns this appender, so calls can be chained.
    /// </summary>
    public DocumentAppender Append(string text) {
      Target.AddText(text);
      return this;
    }
  }
}
