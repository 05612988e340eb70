	[System.Runtime.InteropServices.ComVisible(true)]
	[Scriptable]
	[ScriptName("SVGTextContentElement")]
	[Flags2(DispatchKind.All)]
	internal partial class TextContentElement : SvgGraphicsElement {
		/// <summary>
		/// Created on the first read of TextLength and reused after that, so every later read goes
		/// through the same accessor.
		/// </summary>
		private AttributeAccessor? _textlength;
		private LengthAdjustAccessor? _lengthadjust;

		[ScriptName("textLength")]
		public SvgAnimatedLength TextLength {
			get {
				if (this._textlength is null) {
					// The attribute key comes from StringTable2 when the property is first read.
					this._textlength = new(this, StringTable2.GetString2(-1499895843));
				}

				return this._textlength.GetValue();
			}
		}

		[ScriptName("lengthAdjust")]
		public SvgAnimatedEnumeration LengthAdjust {
			get {
				// Built on the first read and kept, in the same way as the textLength accessor.
				if (this._lengthadjust is null)
					this._lengthadjust = new(this);

				return this._lengthadjust.GetValue();
			}
		}

		[ScriptName("getNumberOfChars")]
		public long GetNumberOfChars() {
			// The count starts at this element itself, so it covers all text beneath it.
			return this.getNodeTextLength(this);
		}

		/// <summary>
		/// Walks the subtree by depth. A text node (type 3) gives its Data length. An element (type
		/// 1) gives the sum over its children. Any other node type gives 0. For example, an element
		/// holding the text "ab" and a child element holding "cde" gives 2 + 0 + 3 = 5.
		/// </summary>
		private long getNodeTextLength(Node2 _n) {
			int nodeType;
			Element3? n;

			nodeType = _n.NodeType;
			if (nodeType == 3) {
				return ((TextNode)_n).Data.Length;
			} else if (nodeType == 1) {
				n = _n as Element3;
				if (n is not null) {
					if (n.HasChildNodes()) {
						long length = 0;

						// Each child recurses, so nested elements add their own text, and comments
						// or other node types add nothing.
						foreach (Node2 child in Node2.NodeHelper.GetChildNodes(_n)) {
							length += this.getNodeTextLength(child);
						}

						return length;
					} else {
						return 0;
					}
				}
				// A node that reports type 1 but is not an Element3 counts as zero characters.
				return 0;
			}

			return 0;
		}

		[ScriptName("getComputedTextLength")]
		public float GetComputedTextLength() {
			// Measures the whole run, from index 0 over the full character count. The cast to
			// ulong cannot go negative, because the count is a sum of string lengths.
			return this.GetSubStringLength(0, (ulong)this.GetNumberOfChars());
		}
	}

    internal sealed class DeferredAssignment : BindingBase
    {
        public DeferredAssignment(string name, RequestContext2 accessor) {
            this.name = name;
            this.accessor = accessor;
        }

        /// <summary>
        /// Ignores its argument and changes no state.
        /// </summary>
        public override void SetValue(RequestContext2 protoAccessor) {
            return;
        }

        public override void saveInitialValue() {
            // The starting value recorded is the name passed to the constructor, not a value read
            // through the accessor.
            startValue = name;
        }
    }

    /// <summary>
    /// A mutable pair of floats. The constructor sets both fields through the same setters that
    /// callers use.
    /// </summary>
    internal sealed class Coordinates
    {
        private float x;
        private float y;

        public Coordinates(float x, float y)
        {
            SetHorizontal(x);
            SetVertical(y);
        }

        internal float GetHorizontal()
        {
            return this.x;
        }

        internal void SetHorizontal(float value)
        {
            this.x = value;
        }

        internal float GetVertical()
        {
            return this.y;
        }

        internal void SetVertical(float value)
        {
            this.y = value;
        }
    }

    [System.Runtime.InteropServices.ComVisible(true)]
    [Scriptable]
    [ScriptName("Location")]
    [Flags2(DispatchKind.All)]
    internal sealed class Location : LocationBase
    {

        /// <summary>
        /// Each URL property reads its document through this window's context.
        /// </summary>
        private BrowserWindow2 _window;


        internal Location(BrowserWindow2 window)
        {
            this._window = window;
        }

        [ScriptName("href")]
        public string Href
        {
            get
            {
                // Every getter and setter here goes through UrlUtils.
                return this.UrlUtils.Href;
            }

            set
            {
                this.UrlUtils.Href = value;
            }
        }

        [ScriptName("origin")]
        public string Origin
        {
            get
            {
                return this.UrlUtils.Origin;
            }
        }

        [ScriptName("protocol")]
        public string Protocol
        {
            get
            {
                return this.UrlUtils.Protocol;
            }

            set
            {
                this.UrlUtils.Protocol = value;
            }
        }

        [ScriptName("host")]

        public string Host
        {
            get
            {
                return this.UrlUtils.Host;
            }

            set
            {
                this.UrlUtils.Host = value;
            }
        }

        [ScriptName("hostname")]

        public string Hostname
        {
            get
            {
                return this.UrlUtils.Hostname;
            }

            set
            {
                this.UrlUtils.Hostname = value;
            }
        }

        [ScriptName("port")]

        public string Port
        {
            get
            {
                return this.UrlUtils.Port;
            }

            set
            {
                this.UrlUtils.Port = value;
            }
        }

        [ScriptName("pathname")]

        public string Pathname
        {
            get
            {
                return this.UrlUtils.Pathname;
            }

            set
            {
                this.UrlUtils.Pathname = value;
            }
        }

        [ScriptName("search")]

        public string Search
        {
            get
            {
                return this.UrlUtils.Search;
            }

            set
            {
                this.UrlUtils.Search = value;
            }
        }

        [ScriptName("hash")]

        public string Hash
        {
            get
            {
                return this.UrlUtils.Hash;
            }

            set
            {
                this.UrlUtils.Hash = value;
            }
        }

        private FileReference UrlUtils
        {
            // Calls CreateFileReference on each access and caches nothing. Each get or set
            // therefore acts on whatever the window's active document is at that moment. A read
            // right after a write goes through a newly created reference.
            get
            {
                return Annotation3.FileReferences.CreateFileReference(this._window.GetContext().ActiveDocument);
            }
        }

        [ScriptName("assign")]
        public void Assign(string url)
        {
            // Does the same thing as setting href directly.
            this.Href = url;
        }

        [ScriptName("replace")]
        public void Replace(string url)
        {
            // Goes through the same href setter as Assign, so the two calls behave the same here.
            this.Href = url;
        }

        [ScriptName("reload")]
        public void Reload()
        {
            // Returns without doing anything.
            return;
        }

        public override string ToString() {
            // Converting a Location to a string gives the same value as reading href.
            return Href;
        }
    }
