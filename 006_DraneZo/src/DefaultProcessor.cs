/// <summary>
/// Script host created with handle 0 that, after base setup, creates a TextAccumulator session and
/// then a MarkupWriter writing into that session.
/// </summary>
sealed class DefaultProcessor : ScriptHost2
{
    public DefaultProcessor() : base((Handle3)0)
    {
         InitializeFields(this);
    }
    
    protected static void InitializeFields(DefaultProcessor processor)
    {
  	    ScriptHost2.Initialize(processor);
        processor.Session = new TextAccumulator();
        processor.dnos = new MarkupWriter(processor.Session);
    }
}
