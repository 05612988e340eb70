/// <summary>
/// Layout stage that processes a page source and session into a matrix transform. It also exposes
/// Begin, End, Flush and Apply steps.
/// </summary>
internal interface ILayoutPipeline
    {
        IMatrixTransform Process(IPageSource source, IChannelSession session, LayoutSettings settings, bool flush);

        void Begin();

        void End();

        void Flush();

        void Apply(IMatrixTransform transform);
    }
