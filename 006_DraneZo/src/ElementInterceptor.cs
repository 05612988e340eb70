/*
 * Writer in a forwarding chain that takes over elements flagged with a TargetChanged mutation
 * event. Instead of forwarding such an element, it runs it through a filter pipeline and draws the
 * result into a resource session. While that element is active, its text nodes and any other
 * elements are swallowed, and the closing callback for the same element clears the active state.
 * Rendering setup is attempted from an SvgGraphicsElement, and Dispose releases the scope, image
 * and subscription.
 */
using System;
using System.Threading;

internal sealed partial class ElementInterceptor : ForwardingWriter
{
    private ResourceScope3 resourceScope;
    private PipelineBuilder2 pipelineBuilder;
    private ImageElement4 image;
    private IResourceSession session;
    private Element6 activeElement;
    private IGraphicsContext graphicsContext;
    private IBuilderFactory builderFactory;
    private IDisposable subscription;

    public ElementInterceptor(IGraphicsContext converter, IBuilderFactory document, FilterContext controller) : base(controller)
    {
        graphicsContext = converter;
        builderFactory = document;
    }        

    public override void WriteElement(Element6 element, ScopeHandle info)
    {
        // While an element is being drawn directly, every element that arrives before its own
        // OnWritingElement callback is ignored, including nested ones.
        if(activeElement != null)
        {
            return;
        }

        // Rendering setup is attempted only while resourceScope is still null, and only for an
        // SvgGraphicsElement.
        if(resourceScope == null)
        {
            if(element is SvgGraphicsElement)
            {
                InitializeRendering((SvgGraphicsElement)element);
            }
        }

        if(Node4.NodeAccess.GetUserData(element).HasFlag(Node4.NodeMutationEvents.TargetChanged))
        {
            activeElement = element;
            FilterNode filter = pipelineBuilder.RunSingle((SvgElement)(object)element, image);

            PathWriter2 writer = session.Source() as PathWriter2;
            // The writer's current title is replaced by the element's prefix only for the duration
            // of Draw, and the previous title is put back afterwards.
            string previousTitle = string.Empty;
            if(writer != null)
            {
                previousTitle = writer.GetCurrentTitle();
                writer.SetCurrentTitle(element.Prefix);
            }

            // Drawing uses CancellationToken.None, so it cannot be cancelled from here.
            filter.Draw(session, CancellationToken.None);

            if(writer != null)
            {
                writer.SetCurrentTitle(previousTitle);
            }
        }
        else
        {
            base.WriteElement(element, info);
        }
    }

    public override void WriteTextNode(TextNode5 text, ScopeHandle info)
    {
        if(activeElement == null)
        {
            base.WriteTextNode(text, info);
        }
    }


    public override void OnWritingElement(Element6 element, ScopeHandle info)
    {
        // The comparison is by reference, so only the callback for the exact active element ends
        // the takeover; that callback is not forwarded to the base writer.
        if(activeElement == (object)element)
        {
            activeElement = null;
            return;
        }

        if(activeElement == null)
        {
            base.OnWritingElement(element, info);
        }
    }

    protected override void Dispose(bool released)
    {
        if(resourceScope != null)
        {
            resourceScope.Dispose();
        }

        if(image != null)
        {
            image.Dispose();
        }

        if(subscription != null)
        {
            subscription.Dispose();
            subscription = null;
        }

        base.Dispose(released);
    }

    private sealed class FilterPipeline
    {
        public PathWriter2 writer;

        /// <summary>
        /// Registers four transient services by chaining each AddTransient call on the result of
        /// the previous one; the component-transfer renderer receives this pipeline's writer.
        /// </summary>
        internal void Run(ServiceCollection services)
        {
            services = ServiceCollectionExtensions.AddTransient<IColorSource>(
                ServiceCollectionExtensions.AddTransient<IStreamFilter>(
                    ServiceCollectionExtensions.AddTransient<IRenderBuilder>(
                        ServiceCollectionExtensions.AddTransient<IShapeBuilder>(services, new ComponentTransferRenderer(this.writer)),
                        new TableCellRenderer()),
                    new ReferenceFactory()),
                new BrushCache());
        }
    }
}
