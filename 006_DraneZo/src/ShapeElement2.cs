/*
 * Represents a shape as a list of PointElement paths plus a fill rule and an optional linked
 * transform. Path data is either parsed at once or kept as pending text taken from an attribute,
 * and ResolveReference parses that text later. The editing methods act on the last path and create
 * an empty one when there are none. A copy takes the fill rule, the pending text and the paths,
 * and it either shares or clones the transform target.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed partial class ShapeElement2 : ContainerBase<PointElement>, IShapeSource
    {

      /// <summary>
      /// The given paths are appended in order; the list object itself is not kept.
      /// </summary>
      internal ShapeElement2(Document a, System.Collections.Generic.List<PointElement> b) : base(a)
      {
          foreach (PointElement e in b)
          {
              GetItems().Add(e);
          }
      }

    /// <summary>
    /// Parses the path text at once, filling the item list and storing the returned fill rule.
    /// </summary>
    internal ShapeElement2(Document a, string b) : this(a)
        {
            fillRule = XmlHelper.ParsePathData(a, b, GetItems());
        }

    /// <summary>
    /// An attribute node's text is kept as pending data for later parsing, while an element is read
    /// at once through the XmlNode overload of ReadPaths.
    /// </summary>
    internal ShapeElement2(System.Xml.XmlNode a, Document b) : this(b)
        {
            bool c = a is System.Xml.XmlAttribute;
            if (c)
            {
                SetPendingData(a.Value);
            }
            else
            {
                fillRule = ReadPaths(a, b, GetItems());
            }
        }

    /// <summary>
    /// If the path-data attribute is present, its text is deferred; otherwise the paths are read at
    /// once. In both cases LoadFromXml runs after that.
    /// </summary>
    internal ShapeElement2(System.Xml.XmlElement a, Document b) : this(b)
        {
            bool c = a.HasAttribute(StringTable.Lookup(-1427629274));
            if (c)
            {
                SetPendingData(a.Attributes[StringTable.Lookup(-1427629274)].Value);
            }
            else
            {
                fillRule = ReadPaths(a, b, GetItems());
            }
            LoadFromXml(a);
        }

    internal override void ResolveReference()
        {
            // After a successful parse nothing is pending, so repeated calls return here.
            if (GetPendingData() == null)
            {
                return;
            }
            // Parsing runs between BeginUpdate and EndUpdate, and the finally block ends the
            // update even when parsing throws.
            OwnerDocument.BeginUpdate();
            try
            {
                fillRule = XmlHelper.ParsePathData(OwnerDocument, GetPendingData(), GetItems());
            }
            finally
            {
                OwnerDocument.EndUpdate();
            }
            // Pending data is cleared only after parsing succeeds, so a failed parse leaves the
            // text in place.
            SetPendingData(null);
        }

    internal override void Accept(IVisitor a)
        {
            // Visits run in this order: VisitShapeStart, then the transform and paths through
            // VisitChildren, then base.Accept, then VisitShapeEnd.
            a.VisitShapeStart(this);
            VisitChildren(a);
            base.Accept(a);
            a.VisitShapeEnd(this);
        }

    internal override void VisitChildren(IVisitor a)
        {
            // The transform link is visited before the paths.
            if (transformLink != null)
            {
                transformLink.Accept(a);
            }
            base.VisitChildren(a);
        }

    /// <summary>
    /// Takes the first source that applies. Child path elements found by the namespaced query are
    /// each built with this shape as parent, and the rule is EvenOdd. With no such children and no
    /// path-data attribute, one open path at (0,0) is added, also with EvenOdd. Otherwise the
    /// attribute text is parsed and its rule is returned.
    /// </summary>
    private FillRule ReadPaths(System.Xml.XmlElement a, Document b, System.Collections.Generic.List<PointElement> c)
        {
            System.Collections.Generic.KeyValuePair<int, NamespaceScope> m = b.GetNamespaceEntry();
            System.Xml.XmlNodeList r = a.SelectNodes(StringTable.Lookup(-1427682181), m.Value.GetResolver().GetNamespaceManager());
            FillRule e;
            System.Xml.XmlNodeList f = r;
            System.Xml.XmlAttribute h;
            if (f.Count > 0)
            {
                    foreach (System.Xml.XmlNode j in f)
                    {
                        new PointElement((System.Xml.XmlElement)j, this);
                    }
                e = FillRule.EvenOdd;
            }
            else
            {
                bool k = !a.HasAttribute(StringTable.Lookup(-1427629274));
                if (k)
                {
                    c.Add(new PointElement(b, new System.Drawing.PointF(0f, 0f), false));
                    e = FillRule.EvenOdd;
                }
                else
                {
                    h = a.Attributes[StringTable.Lookup(-1427629274)];
                    if (string.IsNullOrEmpty(h.Value))
                    {
                        // An attribute that is present but empty is rejected with
                        // ArgumentException, and the message names the parent element.
                        throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427629290), a.ParentNode.Name));
                    }
                    e = XmlHelper.ParsePathData(b, h, c);
                }
            }
            return e;
        }

    /// <summary>
    /// An attribute node is parsed directly. An element must have child nodes and exactly one match
    /// for the namespaced query; that match is read with the element overload and then passed to
    /// LoadFromXml.
    /// </summary>
    private FillRule ReadPaths(System.Xml.XmlNode a, Document b, System.Collections.Generic.List<PointElement> c)
        {
                FillRule e;
                bool l = !(a is System.Xml.XmlElement);
                // Any node that is not an element is treated as an attribute.
                if (l)
                {
                    e = XmlHelper.ParsePathData(b, (System.Xml.XmlAttribute)a, c);
                }
                else
                {
                    System.Xml.XmlNodeList d;
                    System.Xml.XmlElement f;
                    if (!a.HasChildNodes)
                    {
                        throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427629290), a.ParentNode.Name));
                    }
                    d = ((System.Xml.XmlElement)a).SelectNodes(StringTable.Lookup(-1427682158), b.GetNamespaceEntry().Value.GetResolver().GetNamespaceManager());
                    // No match and more than one match throw the same ArgumentException; for
                    // example, two matching children give Count 2 and are rejected like none.
                    if (d.Count == 0 || d.Count > 1)
                    {
                        throw new System.ArgumentException(string.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427629290), a.ParentNode.Name));
                    }
                    f = (System.Xml.XmlElement)d[0];
                    FillRule j = ReadPaths(f, b, c);
                    LoadFromXml(f);
                    e = j;
                }
                return e;
        }

    public FillRule GetResult()
        {
            FillRule a = fillRule;
            return a;
        }

      public void SetResult(FillRule a)
        {
            fillRule = a;
        }

    [System.Runtime.CompilerServices.SpecialName]
      public void SetChangeHandler(TransformElement a)
        {
            PropertyTracker d = OwnerDocument.Tracker;
            // The transform is set through the document's PropertyTracker under a named property,
            // not by direct assignment.
            d.SetProperty<TransformElement>(this, ref transformLink, StringTable.Lookup(-1427627148), a);
        }

      public System.Collections.Generic.List<PointElement> GetChildren()
        {
            EnsureResolved();
            System.Collections.Generic.List<PointElement> a = GetItems();
            return a;
        }

    /// <summary>
    /// Adds specified command to path.
    /// </summary>
    public ChildItem AddItem(ChildItem a)
        {
            // All four editing methods act on the last path from GetCurrentPath, so with paths
            // [p0, p1] the item is added to p1.
            ChildItem b = GetCurrentPath().AppendChild(a);
            return b;
        }

    /// <summary>
    /// Inserts specified command to path.
    /// </summary>
    public ChildItem InsertItem(int a, ChildItem b)
        {
            ChildItem c = GetCurrentPath().InsertChild(a, b);
            return c;
        }

    /// <summary>
    /// Removes specified command in the current path.
    /// </summary>
    public ChildItem RemoveItem(ChildItem a)
        {
            ChildItem b = GetCurrentPath().RemoveChild(a);
            return b;
        }

    /// <summary>
    /// Removes the path command at the specified index.
    /// </summary>
    public ChildItem RemoveAt(int a)
        {
            ChildItem b = GetCurrentPath().RemoveChildAt(a);
            return b;
        }

      /// <summary>
      /// With no paths, a new open path at PointF.Empty, which is (0,0), is appended and returned,
      /// so the first edit on an empty shape creates its first path.
      /// </summary>
      private PointElement GetCurrentPath()
        {
            EnsureResolved();
            bool a = GetItems().Count > 0;
            PointElement b;
            if (a)
            {
                b = GetItems()[GetItems().Count - 1];
            }
            else
            {
                PointElement c = new PointElement(OwnerDocument, System.Drawing.PointF.Empty);
                GetItems().Add(c);
                b = c;
            }
            return b;
        }

      /// <summary>
      /// Returns clone of this instance.
      /// </summary>
    public ShapeElement2 Clone()
        {
            ShapeElement2 a = (ShapeElement2)CreateCopy(true, OwnerDocument);
            return a;
        }

    /// <summary>
    /// The transform is copied first, deeply or shallowly, then CopyFrom copies the fill rule and
    /// pending text, and CopyItemsFrom copies the paths.
    /// </summary>
    internal override IElement CreateCopy(bool a, Document b)
        {
            EnsureResolved();
            ShapeElement2 c = new ShapeElement2(b);
            bool d = a;
            if (d)
            {
                c.CopyDeep(this);
            }
            else
            {
                c.CopyShallow(this);
            }
            c.CopyFrom(this);
            c.CopyItemsFrom(this);
            IElement e = c;
            return e;
        }

    internal override void CopyShallow(IElement a)
        {
            ShapeElement2 b = (ShapeElement2)a;
            // The new shape points at the same transform target as the source, or at null when the
            // source has no link.
            SetChangeHandler(b.transformLink == null ? null : b.transformLink.GetTarget());
        }

    internal override void CopyDeep(IElement a)
        {
            ShapeElement2 b = (ShapeElement2)a;
            // The transform target is cloned. When the source has no link, or its link has no
            // target, nothing is set.
            bool c = b.transformLink != null && b.transformLink.GetTarget() != null;
            if (c)
            {
                 SetChangeHandler(b.transformLink.GetTarget().Clone());
            }
        }

    internal override void CopyFrom(IElement a)
        {
            fillRule = ((ShapeElement2)a).fillRule;
            // The pending text is copied too, so an unresolved copy can still parse it later.
            SetPendingData(a.GetPendingData());
        }

    internal override void Detach()
        {
            // The transform link is released before the base detach runs.
            if (transformLink != null)
            {
                transformLink.Release();
            }
            base.Detach();
        }
    }
