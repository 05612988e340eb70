/// <summary>
/// Takes parser events and builds a node tree by passing each event to an active handler, which
/// starts as the inner TagTracker. OnStartDocument must come first and may run only once per
/// instance, and it opens the host session. When an element's node supplies a resource map, that
/// emitter takes the events until the depth count falls back to zero at that element's close.
/// OnProcessingInstruction acts as the element-close call. OnEndDocument ends the session. Fatal
/// errors are rethrown, while the other error callbacks do nothing.
/// </summary>
internal sealed class PageRenderer13:DefaultEventSink {
protected ComponentRegistry5 registry;
protected Expression2 current;
protected TagTracker defaultHandler;
protected ITextEmitter activeHandler;
private ResourceRegistry5 resources;
private RenderHostBase host;
private IViewportInfo viewport;
private DocumentContext2 context;
private bool started;
/// <summary>
/// isEmpty stays true until the tracker meets a first element, which lets OnEndDocument tell that
/// the document had no elements.
/// </summary>
private bool isEmpty=true;
/// <summary>
/// depth matters only while an emitter is active, because the tracker resets it to 1 when it hands
/// over.
/// </summary>
private int depth;
public PageRenderer13(string name,DocumentContext2 documentContext,System.IO.Stream stream) {
context=documentContext;
registry=context.GetEngine().bqef();
host=documentContext.GetEngineCatalog().cgzs(documentContext,name,stream);
// With the shared flag set, every later host call goes through a ForwardingVisitor2 over the data
// source.
if(context.HasSharedFlag()) {
host=new ForwardingVisitor2(documentContext.GetDataSource(),host);
}
resources=new ResourceRegistry5();
resources.SetSource(new NodeFactory());
}
public override void __nc41cbb8445decf6f9a9a3971(IViewportInfo info) {
viewport=info;
}
protected IViewportInfo GetContext() {
// When auto-load is off, handlers get null instead of the viewport.
if(!context.GetAutoLoad()) {
return null;
}
return viewport;
}
public override void OnCharacters(char[] buffer,int start,int length) {
activeHandler.OnCharacters(buffer,start,length);
}
public override void OnWhitespace(char[] buffer,int start,int length) {
activeHandler.OnWhitespace(buffer,start,length);
}
public override void OnStartDocument() {
// started is never cleared, so a second start on the same instance always throws.
if(started) {
throw new System.InvalidOperationException(StringDecoder2.GetString(1579520600));
}
started=true;
isEmpty=true;
current=null;
host.BeginSession();
defaultHandler=new TagTracker(this);
defaultHandler.OnStartDocument();
activeHandler=defaultHandler;
}
public override void OnEndDocument() {
activeHandler.OnEndDocument();
// An empty document that produced no root node gets all the resolver's rules applied.
if(current == null && isEmpty) {
ComponentResolver.ResolveComponent(context.GetStateHolder()).ApplyAll(this);
}
current=null;
host.EndSession();
}
public override void OnElementStart(string namespaceUri,string localName,string qualifiedName,IStringTable attributes) {
depth++;
activeHandler.OnElementStart(namespaceUri,localName,qualifiedName,attributes);
}
public override void OnProcessingInstruction(string namespaceUri,string localName,string qualifiedName) {
activeHandler.OnProcessingInstruction(namespaceUri,localName,qualifiedName);
depth--;
// If an emitter is active when depth reaches 0, it receives end-document and the tracker then
// handles the same close. For example, an emitter takes over at element E with depth 1, E's close
// brings depth to 0, and the tracker pops E.
if(depth == 0) {
if(activeHandler != defaultHandler) {
activeHandler.OnEndDocument();
activeHandler=defaultHandler;
activeHandler.OnProcessingInstruction(namespaceUri,localName,qualifiedName);
}
}
}
public override void OnWarning(ValidationError3 error) {
}
public override void __ned82459f9b63690adad5f330(ValidationError3 error) {
}
public override void OnFatalError(ValidationError3 error) {
throw error;
}
public RenderHostBase GetReader() {
return host;
}
public RecordBuffer GetWriter() {
return GetReader().GetDefaultVm();
}
private sealed class NodeFactory:IReplacer {
/// <summary>
/// The resources registry uses this factory, which wraps each node in a SlotTable4 chained to the
/// parent context.
/// </summary>
public ParseContext Replace(TreeNodeBase node,ParseContext parent) {
return new SlotTable4(node,parent);
}
}

/// <summary>
/// lastNode is the open node, parentNode is the context chain, and nestedCount counts type-44 nodes
/// opened while resources were already ready.
/// </summary>
internal sealed class TagTracker:DefaultEventSink {
protected Node10 lastNode;
protected ParseContext parentNode;
private int nestedCount;
private PageRenderer13 owner;
internal TagTracker(PageRenderer13 renderer) {
owner=renderer;
}
public override void OnElementStart(string namespaceUri,string localName,string qualifiedName,IStringTable attributes) {
Node10 node=null;
ITextEmitter emitter;
ParseContext childContext=null;
// At the first element, the document is marked non-empty, and the required rule is applied unless
// the namespace and name match the expected pair. For later elements whose parent has one of two
// kind names, the parent is told of the child.
if(owner.current == null) {
owner.isEmpty=false;
if(!namespaceUri.Equals(StringDecoder2.GetString(1580666737)) || !localName.Equals(StringDecoder2.GetString(1580665988))) {
ComponentResolver.ResolveComponent(owner.context.GetStateHolder()).ApplyRequired(this,Node10.ajwr(namespaceUri,localName),owner.GetContext());
}
}else if(lastNode.GetKindName().Equals(StringDecoder2.GetString(1580666737)) || lastNode.GetKindName().Equals(StringDecoder2.GetString(1579568477))) {
lastNode.ProcessStartElement(owner.viewport,namespaceUri,localName);
}
ResourceCatalog3.ResourceTransform transform=ResolveTransform(namespaceUri,localName);
bool useDefault=true;
Node10 alternate;
// When one attribute equals either of two values, ignoring case, the alternate transform is used
// if it returns a node. Otherwise Transform builds the node.
if(attributes != null) {
string value=attributes.GetTranslation(StringDecoder2.GetString(1580695505));
if(!string.IsNullOrEmpty(value)) {
if(value.Equals(StringDecoder2.GetString(1580725851),System.StringComparison.OrdinalIgnoreCase) || value.Equals(StringDecoder2.GetString(1580719903),System.StringComparison.OrdinalIgnoreCase)) {
alternate=transform.TransformAlternate(lastNode);
if(alternate != null) {
node=alternate;
useDefault=false;
}
}
}
}
if(useDefault) {
node=transform.Transform(lastNode);
}
// The first node becomes the owner's root expression and receives the resources and the host.
if(owner.current == null) {
owner.current=(Expression2)node;
owner.current.dozt(owner.resources);
owner.current.dozs(owner.host);
}
childContext=node.ApplyFilter(parentNode,owner.host);
node.__n719701aefac49ebdb4abe2dc(localName,owner.GetContext(),attributes,childContext);
// For nested type-44 nodes, the outer one sets ready and the inner one raises nestedCount to 1.
// The inner close lowers it to 0 and the outer close clears ready.
if(node.__nb0fc1762fcd06c7650533179() == 44) {
if(owner.resources.GetIsReady()) {
nestedCount++;
}else {
owner.resources.SetIsReady(true);
}
}
if(node.__nb0fc1762fcd06c7650533179() == 53) {
owner.resources.GetBuffer().dbvu();
}
IResourceNames names=node.__n976e0175769be2e6a839a82e();
// The node's resource map takes over the events, beginning with a start-document and this same
// element start. Setting depth to 1 returns control at this element's close.
if(names != null) {
emitter=names.GetResourceMap();
if(emitter is IValueHolder2 && node is IChangeNotifier) {
((IValueHolder2)emitter).SetValue((IChangeNotifier)node);
}
emitter.OnStartDocument();
emitter.OnElementStart(namespaceUri,localName,qualifiedName,attributes);
owner.depth=1;
owner.activeHandler=emitter;
}
if(lastNode != null) {
lastNode.AddChild(node);
}
lastNode=node;
// While resources are ready, the context does not advance, and the close handler applies the same
// check before it pops.
if(childContext != null && !owner.resources.GetIsReady()) {
parentNode=childContext;
}
if(lastNode.__nb0fc1762fcd06c7650533179() != 10) {
lastNode.RegisterIdentity();
}
}
public override void OnProcessingInstruction(string namespaceUri,string localName,string qualifiedName) {
// A close with no open node throws BuildException with the qualified name.
if(lastNode == null) {
throw new BuildException(StringDecoder2.GetString(1579520995) + qualifiedName+StringDecoder2.GetString(1579520896));
}
// A name or kind mismatch throws unless the closing local name is one exempt value.
if(!lastNode.__n3fabb84777053298af0acb1f().Equals(localName)||!lastNode.GetKindName().Equals(namespaceUri)) {
if(localName != StringDecoder2.GetString(1579517364)) {
throw new BuildException(StringDecoder2.GetString(1579520954)+lastNode.__n3fabb84777053298af0acb1f()+StringDecoder2.GetString(1580210666)+lastNode.GetKindName()+StringDecoder2.GetString(1579520581)+localName+StringDecoder2.GetString(1580210666)+namespaceUri+StringDecoder2.GetString(1580704161));
}
}
// Type-10 nodes skip RegisterIdentity at start and this call at close.
if(lastNode.__nb0fc1762fcd06c7650533179() != 10) {
lastNode.__n0f2a2c6ebda6831ad80f64c4();
}
if(parentNode != null && parentNode.alap() == lastNode && !owner.resources.GetIsReady()) {
parentNode=parentNode.alar();
}
if(lastNode.__nb0fc1762fcd06c7650533179() == 44) {
if(nestedCount == 0) {
owner.resources.SetIsReady(false);
}else {
nestedCount--;
}
}
lastNode.ajwp();
lastNode=lastNode.ajwp();
}
public override void OnWhitespace(char[] buffer,int start,int length) {
if(lastNode != null) {
// In paginated documents, whitespace is kept only when the context lookup for 260 yields 179.
if(parentNode.alau(260).__n89fb19598f301a1da5586b5c() == 179||!owner.context.GetIsPaginated()) {
lastNode.AppendChars(buffer,start,length,parentNode,owner.GetContext());
}
}
}
public override void OnCharacters(char[] buffer,int start,int length) {
if(lastNode != null) {
lastNode.AppendChars(buffer,start,length,parentNode,owner.GetContext());
}
}
public override void OnEndDocument() {
// After end-document, lastNode is null, so a further close throws.
lastNode=null;
}
private ResourceCatalog3.ResourceTransform ResolveTransform(string namespaceUri,string localName) {
// A LabelRewriter transform triggers the alternate rule. Its description comes from lastNode's
// ajxd, or at the root it is built from the namespace and local name, and the transform is still
// returned.
ResourceCatalog3.ResourceTransform transform=owner.registry.Resolve(namespaceUri,localName,owner.viewport);
if(transform is LabeledNode4.LabelRewriter) {
IEventDispatcher2 dispatcher=ComponentResolver.ResolveComponent(owner.context.GetStateHolder());
string description;
description=lastNode != null ? lastNode.ajxd() : StringDecoder2.GetString(1580711842) + namespaceUri+StringDecoder2.GetString(1580711058)+localName;
dispatcher.ApplyRuleAlt(this,description,new EndpointAddress(namespaceUri,localName),owner.GetContext());
}
return transform;
}
}
}
