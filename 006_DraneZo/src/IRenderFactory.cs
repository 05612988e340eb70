/// <summary>
/// Creates a CreatedElement from a target and a source description, plus either a name or an
/// IStreamProvider3. The target is a StreamHandle or a ycu value, and the source is one of
/// ElementRule, acb, rtw, ElementAttributes, NodeFilter, qzy or lqm. Every name overload comes in
/// both target forms. The IStreamProvider3 forms exist only with a ycu target and only for
/// ElementRule, ElementAttributes, NodeFilter and lqm.
/// </summary>
internal interface IRenderFactory
{
    CreatedElement Render(StreamHandle handle, ElementRule rule, string name);
    CreatedElement Render(ycu target, ElementRule rule, string name);
    CreatedElement Render(ycu target, ElementRule rule, IStreamProvider3 provider);
    CreatedElement Render(StreamHandle handle, acb source, string name);
    CreatedElement Render(ycu target, acb source, string name);
    CreatedElement Render(StreamHandle handle, rtw source, string name);
    CreatedElement Render(ycu target, rtw source, string name);
    CreatedElement Render(StreamHandle handle, ElementAttributes attributes, string name);
    CreatedElement Render(ycu target, ElementAttributes attributes, string name);
    CreatedElement Render(ycu target, ElementAttributes attributes, IStreamProvider3 provider);
    CreatedElement Render(StreamHandle handle, NodeFilter filter, string name);
    CreatedElement Render(ycu target, NodeFilter filter, string name);
    CreatedElement Render(ycu target, NodeFilter filter, IStreamProvider3 provider);
    CreatedElement Render(StreamHandle handle, qzy source, string name);
    CreatedElement Render(ycu target, qzy source, string name);
    CreatedElement Render(StreamHandle handle, lqm source, string name);
    CreatedElement Render(ycu target, lqm source, string name);
    CreatedElement Render(ycu target, lqm source, IStreamProvider3 provider);
}
