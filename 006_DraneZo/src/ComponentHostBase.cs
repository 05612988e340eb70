/*
 * Abstract base for components processed against an HttpContextInfo: subclasses implement Process,
 * and Dispatch hands the context and the component itself to a Renderer4 supplied through
 * SetRenderer; every instance starts with an empty AccessRuleBase collection.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

[ComVisible(true), Priority(PriorityLevel.High)]
internal abstract class ComponentHostBase
{
    #region Fields

    private Renderer4 renderer;

    /// <summary>
    /// GetAttributes returns this same collection, so callers change it in place.
    /// </summary>
    private Collection<AccessRuleBase> attributes;

    #endregion

    #region Methods

    public abstract void Process(HttpContextInfo context);

    #endregion

    #region Constructors

    protected ComponentHostBase()
    {
        SetAttributes(new Collection<AccessRuleBase>());
    }

    #endregion

    #region Properties

    public Collection<AccessRuleBase> GetAttributes()
    {
        return attributes;
    }

    private void SetAttributes(Collection<AccessRuleBase> value)
    {
        attributes = value;
    }

    #endregion

    #region Methods

    protected void Dispatch(HttpContextInfo context)
    {
        // renderer is only assigned by SetRenderer; before that it is null and this call throws
        // NullReferenceException.
        renderer.fukc(context, this);
    }

    internal void SetRenderer(Renderer4 value)
    {
        renderer = value;
    }

    #endregion
}
