/*
 * Serves as the shared base for page elements and element collections in a document tree. Each
 * node keeps an ordered list of child elements and a parent link, and events it raises go up the
 * parent chain before the base handler runs. Children are attached through AddChild or
 * InsertChild, which set the parent link, and detached through RemoveChild, RemoveChildAt or
 * TakeChildAt, which clear it. Indexed access and the child count call EnsureLoaded before reading
 * children. Factory methods build shapes, path segments, brushes, pens and colors, and load
 * images, resources and fonts against a given context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace DraneZo
{
	///<summary>
    ///Represents the base for page elements and element collections.
    ///</summary>
	internal abstract class BuildItem: DocumentNode2,IEnumerable<IElement>
	{
		/// <summary>
		/// Separates single page elements from collections: the indexer throws for PageElement, and
		/// Clear releases children only for Collection.
		/// </summary>
		private NodeKind8 kind;
        /// <summary>
        /// Set by the parent's AddChild or InsertChild and cleared when the child is removed;
        /// ProcessEvent follows this link upward.
        /// </summary>
        private BuildItem parent;
        /// <summary>
        /// Each derived node copies itself under owner here; PropagateToChildren calls it with
        /// index -1 for every child of another node.
        /// </summary>
        internal abstract BuildItem Duplicate(bool deep,DocumentContext4 context,BuildItem owner,int index);
        /// <summary>
        /// Kept in insertion order, which is the order the indexer, the enumerator, SetActive and
        /// the visitors follow.
        /// </summary>
        private List<IElement> children=new List<IElement>();
        /// <summary>
        /// Stays empty until LoadFromXml reads a name attribute.
        /// </summary>
        internal string name=string.Empty;

        /// <summary>
        /// Defaults to a page element; a node built with another kind, such as Collection, allows
        /// indexed access.
        /// </summary>
        internal BuildItem(DocumentContext4 context,NodeKind8 type=NodeKind8.PageElement)
		:base(context)
        {
           Context=context;
           kind=type;
		}

        internal override void LoadFromXml(XmlElement element)
        {
            name=XpsParsingHelpers.GetStringAttribute(element,StringTable5.Lookup(-844739806),false);
            if(false==string.IsNullOrEmpty(name))
            {
               // A name already in the context's scope is reported rather than rejected: a flagged
               // DuplicateName event is raised and loading goes on. The name is not added to the
               // scope here.
               if(Context.HasScopeValue(name)) 
               {
                   ProcessEvent(new FlaggedNode2(ItemKind4.DuplicateName,this,true));
               }
            }
        }
        

        internal NodeKind8 GetKind()
        {
            return kind;
        }

        internal BuildItem GetParent()
        {
            return parent;
        }

        internal void SetParent(BuildItem item)
        {
            parent=item;
        }

        /// <summary>
        /// Forwards the flag to each direct child only; deeper levels depend on each child's own
        /// SetActive.
        /// </summary>
        internal override void SetActive(bool active=true)
		{
			foreach (IElement child in children)
			{
                child.SetActive(active);
			}
		}

        /// <summary>
        /// Events that report themselves unavailable are dropped. Otherwise the parent handles the
        /// event first, which recurses up to the root, and only then does this node's base handler
        /// run, so ancestors see an event before the node that raised it.
        /// </summary>
        internal override void ProcessEvent(WrapperBase args)
        {
           if(true!=args.IsAvailable())
           {
               return;
           }

           if(null!=GetParent())
           {
              GetParent().ProcessEvent(args);
           }

           base.ProcessEvent(args);
        }
        
        /// <summary>
        /// The child is cast to BuildItem to set its parent, so this assumes every child passed in
        /// is a BuildItem.
        /// </summary>
        internal T AddChild<T>(T child) where T:IElement
        {
             ((BuildItem)(object)child).SetParent(this);
             this.children.Add(child);
             return child;
        }
        
        /// <summary>
        /// List.Remove takes out only the first matching entry and leaves the list unchanged when
        /// the child is absent; the parent link is cleared in either case.
        /// </summary>
        internal T RemoveChild<T>(T child) where T:IElement
        {
             child.SetParent(null);
             this.children.Remove(child);
             return child;
        }
        
        /// <summary>
        /// The index follows List.Insert: 0 through Count, where Count appends.
        /// </summary>
        internal T InsertChild<T>(int index,T child) where T:IElement
        {
              ((BuildItem)(object)child).SetParent(this);
              this.children.Insert(index,child);
              return child;
        }
        
        /// <summary>
        /// Detaches and returns the child at index. It loads children, checks the index against the
        /// context's depth limit and the list bounds, deactivates the child, then clears its parent
        /// and removes it. With three children, index 3 throws an ArgumentException whose message
        /// contains the index.
        /// </summary>
        internal IElement TakeChildAt(int index)
        {
               EnsureLoaded();
               Context.ValidateDepth(index);
               if(index<0||index>=children.Count)
               {
                  throw new ArgumentException(StringTable5.Lookup(-844206934)+index.ToString()+StringTable5.Lookup(-844757322));
               }
               IElement child=children[index];
               child.SetActive(false);
               RemoveChildAt(index,child); 
               return child;
        }
        
        /// <summary>
        /// The caller must pass the element stored at index, because removal is by position while
        /// the parent link is cleared on the given child.
        /// </summary>
        internal IElement RemoveChildAt(int index,IElement child)
        {
             child.SetParent(null);
             this.children.RemoveAt(index);
             return child;
        }
        
        /// <summary>
        /// Copies each child of source into this node by calling its Duplicate with this node as
        /// owner and index -1; the child's Duplicate decides what deep and -1 mean.
        /// </summary>
        internal void PropagateToChildren(BuildItem source,bool deep)
        {
             foreach(IElement child in source.children)
             {
                 child.Duplicate(deep,Context,this,-1);
             }
        }

        /// <summary>
        /// These factory methods only construct objects with the given context; they do not attach
        /// the result, so callers add it with AddChild or InsertChild.
        /// </summary>
        internal Container CreateContainer(DocumentContext4 context)
        {
            return new Container(context, -1);
        }
        internal BrushedShape CreateBrushedShape(DocumentContext4 context, ClipElement clip)
        {
            return new BrushedShape(context, clip);
        }
        internal GlyphElement CreateText(DocumentContext4 context, string text, float size, FontStyle style, float x, float y, string fontName)
        {
            return new GlyphElement(context, text, size, style, x, y, fontName);
        }

        internal ChildElement CreateRectangle(DocumentContext4 context, float x, float y, float w, float h, float r1, float r2)
        {
            return new ChildElement(context, x, y, w, h, r1, r2);
        }

        internal ClipElement CreatePath(DocumentContext4 context)
        {
            return new ClipElement(context);
        }
        internal ClipElement CreatePath(DocumentContext4 context, List<MoveSegment> list)
        {
            return new ClipElement(context, list);
        }
        internal ClipElement CreatePath(DocumentContext4 context, string data)
        {
            return new ClipElement(context, data);
        }
        internal MoveSegment CreateCurve(DocumentContext4 context, PointF start, bool closed)
        {
            return new MoveSegment(context, start, closed);
        }
        
        internal MoveSegment CreateCurve(DocumentContext4 context, PointF start, List<TextFieldBase> segments, bool closed)
        {
            return new MoveSegment(context, start, segments, closed);
        }
        
        internal ArcSegment CreateArc(DocumentContext4 context, PointF point, SizeF size, float angle, bool isLargeArc, Aspose.Page.XPS.XpsModel.XpsSweepDirection direction, bool isStroked)
        {
            return new ArcSegment(context, point, size, angle, isLargeArc, direction, isStroked);
        }

        internal PolyLineSegment CreatePolygon(DocumentContext4 context, PointF[] points, bool isStroked)
        {
            return new PolyLineSegment(context, points, isStroked);
        }

        internal CubicSegment CreatePolyline(DocumentContext4 context, PointF[] points, bool isStroked)
        {
            return new CubicSegment(context, points, isStroked);
        }
        internal QuadraticSegment CreateBezier(DocumentContext4 context, PointF[] points, bool isStroked)
        {
            return new QuadraticSegment(context, points, isStroked);
        }
        internal Brush3 CreateBrush(DocumentContext4 context, ColorValue3 color)
        {
            return new Brush3(context, color);
        }
        internal Brush3 CreateBrush(DocumentContext4 context,Color color)
        {
            return new Brush3(context, color);
        }
        internal Pen2 CreatePen(DocumentContext4 context, ColorValue3 color, float width)
        {
            return new Pen2(context, color, width);
        }
        internal Pen2 CreatePen(Color color, float width)
        {
            return new Pen2(color, width);
        }
        internal ElementNodeC CreateLine(DocumentContext4 context, List<Pen2> pens, PointF start, PointF end)
        {
            return new ElementNodeC(context, pens, start, end);
        }
        internal ElementNodeC CreateLine(DocumentContext4 context, PointF start, PointF end)
        {
            return new ElementNodeC(context, start, end);
        }
        internal CurveSegment2 CreateCurveSegment(DocumentContext4 context, List<Pen2> pens, PointF start, PointF end, float width, float height)
        {
            return new CurveSegment2(context, pens, start, end, width, height);
        }
        internal CurveSegment2 CreateCurveSegment(DocumentContext4 context, PointF start, PointF end, float width, float height)
        {
            return new CurveSegment2(context, start, end, width, height);
        }
        internal BoundedGroup CreateBoundedGroup(DocumentContext4 context, IElement element, RectangleF r1, RectangleF r2)
        {
           return new BoundedGroup(context, element, r1, r2);
        }
        /// <summary>
        /// The file is loaded through AssemblySource.Load before the element is built, so any
        /// exception from the load comes out of this call.
        /// </summary>
        internal ElementNodeA CreateTextRun(DocumentContext4 context, string fileName, RectangleF r1, RectangleF r2)
        {
            return new ElementNodeA(context, AssemblySource.Load(context,fileName),r1,r2);
        }
        internal ColorValue3 CreateFill(Color color)
        {
            return new ColorValue5(color);
        }
        
        internal ColorValue3 CreateFill(int colorR, int colorG, int colorB, int colorA)
        {
            return new ColorValue5(colorR, colorG, colorB, colorA);
        }
        internal ColorValue3 CreateFill(int colorR, int colorG, int colorB)
        {
            return new ColorValue5(colorR, colorG, colorB);
        }
        internal ColorValue3 CreateFill(float colorR, float colorG, float colorB, float colorA)
        {
            return new ColorValue5(colorR, colorG, colorB, colorA);
        }
        internal ColorValue3 CreateFill(float colorR, float colorG, float colorB)
        {
            return new ColorValue5(colorR, colorG, colorB);
        }
        /// <summary>
        /// The color string is loaded as a resource through ModuleSource.Load and paired with the
        /// component values.
        /// </summary>
        internal ColorValue3 CreateFill(DocumentContext4 context, string colorString, float[] components)
        {
            return new IccColorValue(ModuleSource.Load(context, colorString), components);
        }
        internal AssemblySource LoadImage(DocumentContext4 context, string fileName)
        {
             return AssemblySource.Load(context, fileName);
        }
        
        internal AssemblySource LoadImage(DocumentContext4 context, Stream stream)
        {
             return AssemblySource.Load(context, stream,string.Empty,true);
        }

        internal ModuleSource LoadResource(DocumentContext4 context, string fileName)
        {
             return ModuleSource.Load(context, fileName);
        }
        internal ModuleSource LoadResource(DocumentContext4 context, Stream stream)
        {
             return ModuleSource.Load(context, stream,true);
        }
        internal EmbeddedFont LoadFont(DocumentContext4 context, string fontName, FontStyle style)
        {
            return EmbeddedFont.Load(context, fontName, style );
        }
        internal EmbeddedFont LoadFont(DocumentContext4 context, Stream stream)
        {
            return EmbeddedFont.Load(context, stream,string.Empty,true);
        }

        /// <summary>
        /// The two-argument copy always throws in this hierarchy; copies go through the abstract
        /// Duplicate that also takes an owner and an index.
        /// </summary>
        internal override DocumentNode2 Duplicate(bool deep, DocumentContext4 context)
        {
            throw new System.InvalidOperationException(StringTable5.Lookup(-844206104));
        }

        /// <summary>
        /// Hands each direct child node of element to processor with this node as the target; it
        /// does not recurse into grandchildren.
        /// </summary>
        internal void VisitXmlNodes(XmlNodeProcessor processor,XmlElement element)
        {
             foreach(XmlNode node in element)
             {
                 processor.ProcessNode(this,node);
             }
        }

        /// <summary>
        /// Visits the direct children only, in list order, and not this node itself; Accept instead
        /// goes to the base implementation.
        /// </summary>
        internal override void Accept2(IVisitor visitor)
        {
            foreach(IElement child in children)
            {
                child.Visit(visitor);
            }
        }

        internal  override void Accept(IVisitor visitor)
        {
            base.Accept(visitor);
        } 

        ///<summary>
        ///Gets a child element at a given index.
        ///</summary>
        ///<returns>The value of the property requested.</returns>
        [System.Runtime.CompilerServices.IndexerName("Child")]
        public IElement this[int index]
        {
            get
            {
                 // Page elements reject indexed access outright. Other kinds load children, check
                 // index+1 against the context's depth limit and then the bounds, so index 0 is
                 // checked as depth 1.
                 if(kind==NodeKind8.PageElement)
                 {
                     throw new System.ArgumentException(StringTable5.Lookup(-844206170)); 
                 }
                 EnsureLoaded();
                 Context.ValidateDepth(index+1);
                 if(index<0||index>=children.Count)
                 {
                    throw new ArgumentException(StringTable5.Lookup(-844206934)+index.ToString()+StringTable5.Lookup(-844757322));
                 }
                 return children[index];
            }
        }

        public int GetChildCount()
        {
            // Loading first makes the count include children that EnsureLoaded brings in.
            EnsureLoaded();
            return children.Count;
        }

        public IEnumerator<IElement> GetEnumerator()
        {
            // Returns the live list's enumerator without calling EnsureLoaded; adding or removing
            // children during enumeration makes List's enumerator throw InvalidOperationException.
            return children.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Base state is cleared for every kind, but only collections also clear, detach and drop
        /// their children, so a page element keeps its child list.
        /// </summary>
        internal override void Clear()
        {
            base.Clear();
            if(kind==NodeKind8.Collection)
            {
               // Each child is cleared before its parent link is dropped, and the list is emptied
               // only after the loop, since changing a List inside foreach throws.
               foreach (IElement child in children)
               {
                   child.Clear();
                   child.SetParent(null);
               }
               children.Clear();
            }
        }
    }
}
