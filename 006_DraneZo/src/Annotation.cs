/*
 * Small model, event and rule types: a node whose value comes from a parsed length, a listener
 * that forwards DOM events to a function run by the session, a dispatcher that routes every
 * binding operation to one handler, a graphics object that keeps a character-angle parameter, and
 * a rule that flags tagged elements lacking a unique title. The types share no state, and each
 * works only with the objects passed to it or held in its own fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class BoundNode : ModelBase
{
   public BoundNode(string name, ReportElement element)
   {
      this.eqwd = name;
      this.target = element;
   }
   
   /// <summary>
   /// Does nothing, so this override leaves the target set in the constructor unchanged.
   /// </summary>
   public override void __nf63639a1497252807e5ada94(ReportElement element)
   {
      return;
   }
   
   public override void __nb8defe3c7382b964bf469f5e()
   {
      // Concatenating with "" turns the parsed length into its string form, and a null result
      // becomes an empty string.
      this.eqwe = "" + UnitParser.ParseLength(this);
   }
   
}

/// <summary>
/// Equality and hashing look only at the wrapped function, so two handles with the same function
/// but different targets or sessions count as equal.
/// </summary>
internal sealed class BindingHandle : ObservableModel, IEventListener, IFunctionProvider
{
   private readonly object function;
   private readonly EventTarget target;
   private readonly DocumentSession2 session;
   public BindingHandle(DocumentSession2 session, EventTarget target, object function)
   {
      this.function = function;
      this.target = target;
      this.session = session;
   }
   public void HandleEvent(DomEvent domEvent)
   {
      {
         // The target is passed once on its own and again as the first item of the argument array,
         // followed by the event.
         this.session.dzow().__nfa9056933ebdeda1d175cdcc(this.function, this.target, new object[] {target, domEvent});
      }
   }
   public override int GetHashCode()
   {
      return this.function.GetHashCode();
   }
   public override bool Equals(object obj)
   {
      return this.IsEqualTo(obj as BindingHandle);
   }
   private bool IsEqualTo(BindingHandle other)
   {
      if (other == null)
      {
         return false;
      }
      
      // Same-instance shortcut; otherwise the result depends on the function's own Equals.
      if ((object)this == (object)other)
      {
         return true;
      }
      
      return function.Equals(other.function);
   }
   /// <summary>
   /// Reports IEventListener as the interface this object is exposed as.
   /// </summary>
   public override System.Type __n3f812deee7c3ee41e296e983()
   {
      return typeof(IEventListener);
   }
   
   public object Function {
      get {
         return this.function;
      }
   }
}

/// <summary>
/// Evaluate and both AreRelated overloads always return true, so no binding is filtered out. Each
/// remaining operation wraps the binding in its own target type, so one handler can tell the
/// operations apart by the type it visits.
/// </summary>
internal sealed class EventRouter : IDispatcher<IVisitorHost>
{
   private readonly IHandler2 handler;
   public EventRouter(IHandler2 handler)
   {
      this.handler = handler;
   }
   
   bool IDispatcher<IVisitorHost>.Evaluate(IBindingInfo binding, IVisitorHost host)
   {
      return true;
   }
   
   bool IDispatcher<IVisitorHost>.AreRelated(IBindingInfo first, IBindingInfo binding, IVisitorHost host)
   {
      return true;
   }
   
   bool IDispatcher<IVisitorHost>.AreRelated(Candidate candidate, IBindingInfo binding, IVisitorHost host)
   {
      return true;
   }
   
   void IDispatcher<IVisitorHost>.Apply(IBindingInfo binding, IVisitorHost host)
   {
      this.handler.Visit(new FormFieldState(binding), host);
   }
   void IDispatcher<IVisitorHost>.__n08c32a89f5b6fadc41043909(IBindingInfo binding, System.Type sourceType, System.Type targetType, IVisitorHost host)
   {
      this.handler.Visit(new FlagWithTarget(binding), host);
   }
   void IDispatcher<IVisitorHost>.Remove(IBindingInfo binding, IVisitorHost host)
   {
      this.handler.Visit(new ShapeVisitorTarget(binding), host);
   }
   void IDispatcher<IVisitorHost>.Bind(IBindingInfo binding, System.Type type, IVisitorHost host)
   {
      this.handler.Visit(new ToggleStateHolder(binding), host);
   }
   void IDispatcher<IVisitorHost>.Reset(IBindingInfo binding, IVisitorHost host)
   {
      this.handler.Visit(new NoteVisitorTarget(binding), host);
   }
}

internal sealed class AngleNodeProcessor : GraphicsObjectBase
{
   private NodeBinding2 angleNode;
   /// <summary>
   /// Without a captured angle node nothing is pushed to the current row.
   /// </summary>
   public override void Accept(IGraphicsContext3 context)
   {
      if (this.angleNode != null)
      {
         float n = GraphicsObjectBase.GetScalar(this.angleNode);
         ((ITableModel)context).CurrentRow().__n5efd8c5d335320c63f89162a(n);
      }
   }
   
   public override string GetKey()
   {
      // The key and the byte written by the writer method both use code 100.
      return GraphicsObjectBase.ToHexString(100);
   }
   
   public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
   {
      // The attribute is written first and the code byte 100 follows it.
      GraphicsObjectBase.WriteAttribute(this.angleNode, writer);
      writer.WriteByte(100);
   }
   
   protected internal override void ApplyAttribute(NodeBinding2 node)
   {
      // Only the node linked to PclParameter.CharAngle is kept, and a later match replaces an
      // earlier one.
      if (node.GetLink() == PclParameter.CharAngle)
      {
         this.angleNode = node;
      }
   }
   
   public NodeBinding2 GetAngleNode()
   {
      return this.angleNode;
   }
   
   public void SetAngleNode(NodeBinding2 node)
   {
      this.angleNode = node;
   }
   
}

internal sealed class TitledItemProvider : ProviderBase3, IRule
{
   public TitledItemProvider() : base(StringDecoder2.GetString(1580490117), StringDecoder2.GetString(1580490143))
   {
      SetTitle(StringDecoder2.GetString(1580490153));
      SetTags(new string[] { StringDecoder2.GetString(1580489815) });
   }
   /// <summary>
   /// Selects elements matching any of the provider's tags, joined into one selector string. Each
   /// element with a null or empty title yields one source, and every element whose title is shared
   /// with another yields a duplicate source.
   /// </summary>
   internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 document)
   {
      
      System.Collections.Generic.List<EncodingSource> result = new System.Collections.Generic.List<EncodingSource>();
      NodeList4 s = document.QuerySelectorAll(System.String.Join(StringDecoder2.GetString(1580709144), GetTags()));
      System.Collections.Generic.IEnumerable<DomElement> elements = from a in (System.Collections.Generic.IEnumerable<Node4>)s select a as DomElement;
      
      foreach(ContentWrapper2 annotation in from a in elements where string.IsNullOrEmpty(a.Title) select new ContentWrapper2(a))
      {
         result.Add(new EncodingSource((ProviderBase3)this, StringDecoder2.GetString(1580490143), annotation));
      }
      // Titles that occur once produce nothing. With three elements titled "A" and one titled "B",
      // the three "A" elements each become a duplicate source.
      foreach(System.Linq.IGrouping<string, DomElement> titleGroup in (from a in elements where (!string.IsNullOrEmpty(a.Title)) group a by a.Title into g where g.Count() > 1 select g))
      {
         result.AddRange(from item in titleGroup select this.CreateDuplicateSource(item));
      }
      return result;
   }
   private EncodingSource CreateDuplicateSource(DomElement element)
   {
      return new EncodingSource((ProviderBase3)this, StringDecoder2.GetString(1580489827), new ContentWrapper2(element));
   }
}
