internal interface IPageVisitor
{
    /// <summary>
    /// The fully qualified DraneZo.Page keeps this independent of using directives.
    /// </summary>
    void Visit(DraneZo.Page p0);
}
