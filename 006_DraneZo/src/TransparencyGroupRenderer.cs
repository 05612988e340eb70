/// <summary>透明组渲染器</summary>
internal sealed class TransparencyGroupRenderer : ContextHolder4
{
    /// <summary>构建器</summary>
    private PathBuilder5 pathBuilder;

    /// <summary>构造函数;</summary>
    public TransparencyGroupRenderer(WriterContext ctx) : base(ctx)
    {
        // The path builder is built from the same context as this renderer.
        this.pathBuilder = new PathBuilder5(ctx);
    }

    /// <summary>渲染轮廓</summary>
    public void Render(OutlineBuilder2 arg0)
    {
        // Render and Finish both start with these two eusl calls and a WriteLine. Render then
        // walks the built outline with a ContentVisitor that writes into the same builder, and
        // ends with WriteEmpty.
        this.GetContextData().eusl(1, 4, false);
        this.GetContextData().eusl(0, 4, false);
        pathBuilder.WriteLine();
        var outline = arg0.BuildOutline();
        var visitor = new ContentVisitor(this.pathBuilder);
        outline.__n8d45fdb1f73ef778fcb18512((ElementVisitor)visitor);
        pathBuilder.WriteEmpty();
    }

    /// <summary>通知元素转换完成</summary>
    public void Finish()
    {
        this.GetContextData().eusl(1, 4, false);
        this.GetContextData().eusl(0, 4, false);
        pathBuilder.WriteLine();
        pathBuilder.WriteEmpty();
    }
}
