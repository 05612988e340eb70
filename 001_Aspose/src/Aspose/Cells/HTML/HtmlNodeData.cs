/*
 * Represents one parsed tag: its node type, lowercased name and TagType, its attributes, and its
 * links to surrounding structure. AddAttribute keeps style, class, id, width and height in fields
 * and sends all other attributes to _attrs. GetAttr, ToAttrMap, ToAttrString and Clone1 each treat
 * these two stores differently. Nodes form a single parent-child chain, lazily created members
 * hold style data and nested tables, and CreateNode returns OUlHtmlNode for list tag types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.Drawing;
using Aspose.Cells.HTML.CSS;

namespace Aspose.Cells.HTML
{

    /// <summary>
    /// Start and End come from ParseTagName; SelfClose is set when the parser meets '/' inside a
    /// tag.
    /// </summary>
    enum HtmlNodeType	{Start, End, SelfClose}


	class HtmlNodeData
	{
        internal HtmlNodeType _nodeType;
        internal HtmlNodeAttibuteCollection _attrs;
        /// <summary>
        /// A node has at most one Child; AddChild and RemoveChild keep Parent and Child consistent
        /// as one chain.
        /// </summary>
        internal HtmlNodeData Parent;
        internal HtmlNodeData Child;
        internal Hashtable _MultiNameStyle;
        internal string _name;  // tagName stored here
        internal HtmlTagType TagType;
        // these are fast accessed
        internal string _id;
        /// <summary>
        /// These fields, with _id, hold the attributes AddAttribute keeps out of _attrs.
        /// </summary>
        internal string _style;
        internal string _class;
        internal string[] _classes; // for css
        internal string _width;
        internal string _height;
        //is has attr
        internal bool HasAttr;
        internal HtmlStyle _HtmlStyle;
        Style _Cellstyle;

        /// <summary>
        /// Created on first read, so the getter never returns null.
        /// </summary>
        internal Hashtable MultiNameStyle
        {
            get
            {
                if (_MultiNameStyle == null)
                {
                    _MultiNameStyle = new Hashtable();

                }
                return _MultiNameStyle;
            }
            
        }
        /// <summary>
        /// Replaces any existing child without unlinking it, and points the new child back at this
        /// node.
        /// </summary>
        internal void AddChild(HtmlNodeData c)
        {
            this.Child = c;
            c.Parent = this;
        }

        /// <summary>
        /// Removes the direct child and splices in its child: with A→B→C, A.RemoveChild() leaves
        /// A→C, with C.Parent set to A and B fully detached. Requires a child; with none, reading
        /// Child.Child throws NullReferenceException.
        /// </summary>
        internal void RemoveChild()
        {
            HtmlNodeData temp = this.Child;
            this.Child = this.Child.Child;
            if (this.Child != null)
            {
                this.Child.Parent = this;
            }
            temp.Parent = null;
            temp.Child = null;
        }
        internal Cell _tdCell;
        internal NestedTableNode _ParentTable;
        internal List<NestedTableNode> _ChildTables;

        /// <summary>
        /// The setter passes the style on only if the HtmlStyle object already exists; one created
        /// later does not receive it here.
        /// </summary>
        internal Style CellStyle
        {
            get
            {
                return _Cellstyle;
            }
            set
            {
                _Cellstyle = value;
                if (_HtmlStyle != null)
                    _HtmlStyle._cellStyle = value;
            }
        }

        internal List<NestedTableNode> ChildTables
        {
            get
            {
                if (_ChildTables == null)
                {
                    _ChildTables = new List<NestedTableNode>();
                }
                return _ChildTables;
            }
        }

        /// <summary>
        /// Returns the most recently added child table, or null, without creating the list.
        /// </summary>
        internal NestedTableNode ChildTable
        {
            get
            {
                if (_ChildTables == null || _ChildTables.Count == 0)
                { 
                    return null;
                }
                return _ChildTables[_ChildTables.Count - 1];
            }
        }
        /// <summary>
        /// A new node is a Start tag of Unknown type with an empty attribute list.
        /// </summary>
        internal HtmlNodeData()
        {
            this._nodeType = HtmlNodeType.Start;
            this.TagType = HtmlTagType.Unknown;
            this._attrs = new HtmlNodeAttibuteCollection();
        }
        /// <summary>
        /// Always true, so ParseTag makes a new node for every start tag read inside data.
        /// </summary>
        internal bool IsCloned
        {
            get
            {
                return true;

            }
        }
        internal HtmlNodeData(HtmlNodeType nodeType, HtmlTagType tagType, string name)
        {
            
            
                this._nodeType = nodeType;

                this.TagType = tagType;
                this._name = name;
                this._attrs = new HtmlNodeAttibuteCollection();
        }

        /// <summary>
        /// Ol and UL tag types get an OUlHtmlNode; every other type gets a plain node.
        /// </summary>
        internal static HtmlNodeData CreateNode(HtmlNodeType nodeType, HtmlTagType tagType, string name)
        {
            switch (tagType)
            {
                case HtmlTagType.Ol:
                case HtmlTagType.UL:
                    return new OUlHtmlNode(nodeType, tagType, name);

            }
            return new HtmlNodeData(nodeType, tagType, name);
        }
		internal void SetName(HtmlTagType tagType, string name)
		{
            TagType = tagType;
			_name= name;
		}
		/// <summary>
		/// Derives TagType from the name through HtmlParserUtil.ToNodeType.
		/// </summary>
		internal void SetName(string name)
		{
            TagType = HtmlParserUtil.ToNodeType(name);
			_name= name;
		}
		/// <summary>
		/// Resets the attribute list, the five fast-access fields and HasAttr.
		/// </summary>
		internal void ClearAttrs()
		{
            _attrs.Clear();
			this._id = this._class = this._style = null;
			this._width = this._height = null;
            this.HasAttr = false;
         
		}
		/// <summary>
		/// Searches only _attrs and returns the first exact-name match, so style, class, id, width
		/// and height give null here; read their fields instead.
		/// </summary>
		internal string GetAttr(string name)
		{
            foreach (HTMLImpAttribute attr in _attrs)
            {
                if (attr.Name == name)
                {
                    return attr.Value;
                }
            }
            return null;
		}

        /// <summary>
        /// Sets HasAttr even for an empty value. The five named attributes overwrite their field,
        /// so a repeated id keeps the last value; any other name is appended, duplicates included.
        /// Names compare case-sensitively.
        /// </summary>
        public void AddAttribute(string name, string value)
        {
            HasAttr = true;
            switch (name)
            {
                case "style":
                    this._style = value;
                    break;
                case "class":
                    this._class = value;
                    break;
                case "id":
                    this._id = value;
                    break;
                case "width":
                    this._width = value;
                    break;
                case "height":
                    this._height = value;
                    break;
                default:
                    HTMLImpAttribute attr = new HTMLImpAttribute(name, value);
                    _attrs.Add(attr);
                    break;
            }
        }

		/// <summary>
		/// Copies type, name, the five fast-access fields, HasAttr and the attribute entries. The
		/// HTMLImpAttribute objects themselves are shared, so changing one's Value affects both
		/// nodes. Parent, Child, styles and tables are not copied.
		/// </summary>
		internal HtmlNodeData Clone1()
		{
            HtmlNodeData ret = CreateNode(_nodeType, this.TagType, this._name);
			ret._nodeType = this._nodeType;
			ret._name = this._name;
			ret._id = this._id;
			ret._style = this._style;
            ret._class = this._class;
            ret._width = this._width;
            ret._height = this._height;
            ret.HasAttr = this.HasAttr;
			foreach (HTMLImpAttribute attr in _attrs)
			{
                ret._attrs.Add(attr);
			}
			return ret;
		}


        /// <summary>
        /// The fast-access fields are written after the list entries, so they win on a shared key.
        /// </summary>
        internal Hashtable ToAttrMap()
        {
            Hashtable map = new Hashtable();
            foreach (HTMLImpAttribute attr in _attrs)
            {
                map[attr.Name] = attr.Value;
            }
            if (_style != null)
            {
                map["style"] = _style;
            }
            if (_id != null)
            {
                map["id"] = _id;
            }
            if (_class != null)
            {
                map["class"] = _class;
            }
            if (_width != null)
            {
                map["width"] = _width;
            }
            if (_height != null)
            {
                map["height"] = _height;
            }
            return map;
        }

        /// <summary>
        /// A null value writes nothing. Otherwise the value goes inside single quotes, with any
        /// single quote written as &amp;#39;, followed by a space.
        /// </summary>
        private void AppendHtmlAttr(StringBuilder svgBegin, string name, string value)
        {
            if (value != null)
            {
                svgBegin.Append(name);
                svgBegin.Append("='");
                svgBegin.Append(value.Replace("'", "&#39;"));
                svgBegin.Append("' ");
            }
        }
        /// <summary>
        /// Writes style, id, class, width and height first, single-quoted by AppendHtmlAttr, then
        /// list entries in insertion order between double quotes as stored. Each pair ends with a
        /// space: style a:b and align center give "style='a:b' align="center" ".
        /// </summary>
        internal void ToAttrString(StringBuilder svgBegin)
        {
            AppendHtmlAttr(svgBegin, "style", _style);
            AppendHtmlAttr(svgBegin, "id", _id);
            AppendHtmlAttr(svgBegin, "class", _class);
            AppendHtmlAttr(svgBegin, "width", _width);
            AppendHtmlAttr(svgBegin,"height",_height);

            foreach (HTMLImpAttribute attr in _attrs)
            {
                svgBegin.Append(attr.Name);
                svgBegin.Append("=\"");
                svgBegin.Append(attr.Value);
                svgBegin.Append("\" ");
            }
        }
        /// <summary>
        /// Created on first read with this node as owner.
        /// </summary>
        internal HtmlStyle HtmlStyle
        {
            get
            {
                if (_HtmlStyle == null)
                {
                    _HtmlStyle = new HtmlStyle(this);
                }
                return _HtmlStyle;
            }
            set
            {
                _HtmlStyle = value;
            }
        }
        /// <summary>
        /// Checks without creating the HtmlStyle, so a node whose style was never built reports
        /// false.
        /// </summary>
        internal bool HasCssVariables
        {
            get
            {
                return _HtmlStyle != null && _HtmlStyle.HasVariables;
            }

        }
        internal virtual void ParseSelfStyle()
        {          

        }

             

        internal virtual void ParseAttrStyle()
        { }
        internal virtual void ParseClassStyle()
        { }
        internal virtual void ParseStyleStyle()
        { 
        
        }
        /// <summary>
        /// Runs the four hooks in a fixed order: class, attributes, inline style, then the node's
        /// own style. Each base hook is empty.
        /// </summary>
        internal virtual void ParseStyle(HTMLImpHandler handler)
        {
            {
              
                this.ParseClassStyle();
               
            }

            this.ParseAttrStyle();

            this.ParseStyleStyle();
            
            this.ParseSelfStyle();

        }

        /// <summary>
        /// Skips a table already in the list, so adding the same table twice keeps one entry.
        /// </summary>
        internal void AddChildTable(NestedTableNode table)
        {
            if(!ChildTables.Contains(table))
            ChildTables.Add(table);
        }
    }
}
