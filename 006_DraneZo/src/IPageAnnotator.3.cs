interface IPageAnnotator
{
    /// <summary>
    /// Annotate takes one DraneZo.Page per call, together with a processor.
    /// </summary>
    void Annotate(DraneZo.Page p0, IPageProcessor2 p1);
}
