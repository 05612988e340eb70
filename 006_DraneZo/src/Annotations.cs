/*
 * Two abstract bases over resolved map objects. DocumentNodeBase reads its resolved object as a
 * named-value map and returns an optional entry, an integer entry cast to flags, and a six-number
 * matrix that is cached on first use and defaults to the identity. BoundObjectBase takes a
 * resource name and finds the map that holds it. It gets or creates a dictionary for that entry,
 * wraps it, and accepts it only if its container kind matches the requested kind. The name then
 * becomes its one reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class DocumentNodeBase : LazyPdfObject, IImageSource, IChannelState, IStreamObject, DocumentContext
{
    /// <summary>
    /// Cached matrix. It is null until the first GetMatrix call, and later calls return this same
    /// list without rereading the map.
    /// </summary>
    protected IMutableNodeList matrix;

    public INamedValueMap GetResources3()
    {
        return (INamedValueMap)base.Resolve();
    }

    [SpecialName]
    public INamedValue GetInfo()
    {
        // The key is checked first, so a missing entry yields null instead of a child lookup.
        if (GetResources3().ContainsKey(StringDecoder2.GetString(1580725613)))
        {
            return GetResources3().GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
        }
        return null;
    }

    [SpecialName]
    public FontFlags2 GetImageInfo()
    {
        return (FontFlags2)GetResources3().GetChild(StringDecoder2.GetString(1580231879)).GetSm().GetIntValue();
    }

    [SpecialName]
    public IMutableNodeList GetMatrix()
    {
        if (matrix == null)
        {
            if (GetResources3().ContainsKey(StringDecoder2.GetString(1580336656)))
            {
                matrix = GetResources3().GetChild(StringDecoder2.GetString(1580336656)).GetSdl();
            }
            else
            {
                // Without an entry the default is the identity matrix [1 0 0 1 0 0], so points map
                // to themselves.
                IMutableNodeList list = PdfObjectFactory.CreateNumberArray(this, new double[6] { 1.0, 0.0, 0.0, 1.0, 0.0, 0.0 });
                matrix = list;
            }
        }
        return matrix;
    }
}
internal abstract class BoundObjectBase : ValueMapBase
{
    protected INamedValue boundObject;

    private AnnotationWrapper wrapper;

    [SpecialName]
    public override IList<IStreamObject> GetReferences()
    {
        IStreamObject[] array = new IStreamObject[1];
        array[0] = boundObject;
        return array;
    }

    [SpecialName]
    protected override double[] GetLimits()
    {
        return Array.Empty<double>();
    }

    [SpecialName]
    public override ColorSpaceKind GetRoot()
    {
        return ColorSpaceKind.Pattern;
    }

    protected BoundObjectBase(IPageContext context, INamedValue name, ShadingType2 kind)
    {
        // Only the map returned by GetPrevious is searched here; the other constructor also falls
        // back to GetNext.
        INamedValueMap map = context.GetResources().GetNodeMap()
            .GetPrevious();
        if (map == null || !map.ContainsKey(name))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581162157));
        }
        IChannelState state = map.GetChild(name).GetWav();
        if (state == null)
        {
            // When the entry has no channel state yet, a dictionary is created under a freshly
            // allocated object number with generation 0, parented to that entry.
            state = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)context, context.GetObjectTable().AllocateNumber(), 0, map.GetChild(name));
        }
        SetWrapper(new AnnotationWrapper(state));
        // The kind check runs after the wrapper is set, so a mismatch throws with the wrapper
        // already assigned but boundObject still unset.
        if (GetWrapper().ResolveElement().GetContainerKind() != kind)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581160782));
        }
        boundObject = name;
    }

    protected BoundObjectBase(IDocumentNodeMap nodes, INamedValue name, ShadingType2 kind)
    {
        // GetPrevious wins when both maps contain the name; GetNext is used only when the first
        // map lacks the name or is null.
        INamedValueMap map = ((nodes.GetPrevious() != null && nodes.GetPrevious().ContainsKey(name))
            ? nodes.GetPrevious() : ((nodes.GetNext() != null && nodes.GetNext().ContainsKey(name))
                ? nodes.GetNext()
                : null));
        if (map == null || !map.ContainsKey(name))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581162157));
        }
        IChannelState state = map.GetChild(name).GetWav();
        if (state == null)
        {
            state = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)nodes, nodes.GetObjectTable().AllocateNumber(), 0, map.GetChild(name));
        }
        SetWrapper(new AnnotationWrapper(state));
        if (GetWrapper().ResolveElement().GetContainerKind() != kind)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581160782));
        }
        boundObject = name;
    }

    internal AnnotationWrapper GetWrapper()
    {
        return wrapper;
    }

    internal void SetWrapper(AnnotationWrapper value)
    {
        wrapper = value;
    }

    public INamedValue GetBoundObject()
    {
        return boundObject;
    }

    internal abstract ShadingType2 GetContainerKind();
}
