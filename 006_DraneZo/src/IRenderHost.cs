/// <summary>
/// Content host listing its child hosts and annotation sources, and its widgets either all at once
/// or through a WidgetFilter.
/// </summary>
internal interface IRenderHost : IContentHost {
    System.Collections.Generic.List<IContentHost> GetChildren();

    System.Collections.Generic.List<IWidgetInfo> GetWidgets();

    System.Collections.Generic.List<IWidgetInfo> GetWidgets(WidgetFilter filter);

    System.Collections.Generic.List<IAnnotationSource> GetAnnotationSources();
}
