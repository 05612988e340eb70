/*
 * Text nodes hold StringBuilders borrowed from the context's builder pool and return them on
 * Dispose, and for some types on Reset. TextContainer owns a PartList of TextPart name/value
 * builders, offers exact-name lookups and removes duplicate names. ReportNode renders a container
 * as a tag whose form depends on IsFinal. WhitespaceNode computes and caches whether its buffer is
 * blank. Every Dispose releases builders through context before clearing context, so a disposed
 * node can no longer reach its pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal abstract partial class TextNode : DisposableBase, System.IDisposable
{
    internal sealed class EmptyTextNode : TextNode
    {
        #region Methods
        /// <summary>
        /// The buffer is released through context before context is nulled; doing it the other way
        /// round would dereference null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                this.context.GetBuilderPool().Release(this.buffer);
                this.context = null;
                this.buffer = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private IContext context;
        private System.Text.StringBuilder buffer;
        public bool IsClosed;
        #endregion
    }

    internal abstract partial class TextContainer : TextNode
    {
        #region Methods
        /// <summary>
        /// Keeps the first part for each name and disposes and removes every later one, comparing
        /// names as exact strings. Example: names a, b, a, a produce two warnings and leave a, b.
        /// List.Contains makes the pass quadratic in part count.
        /// </summary>
        public void RemoveDuplicateNames(WarningSink warnings)
        {
            System.Collections.Generic.List<string> localVar_list = new System.Collections.Generic.List<string>();
            for (int localVar_i = 0; localVar_i < this.parts.Count; localVar_i++)
            {
                string localVar_key = this.parts[localVar_i].Name.ToString();
                if (localVar_list.Contains(localVar_key) == true)
                {
                    // With a null sink the warning is skipped, but the duplicate is still removed.
                    if (warnings != null)
                    {
                        warnings.Warn(new WarningInfo(2, string.Format("Duplicate name \"{0}\" found and would be removed", ((object)(localVar_key))), string.Empty, null, null, new SourcePosition(-1L, -1L, 0L, -1L, null, null)));
                    }

                    // Disposing before RemoveAt returns the part's pooled builders; decrementing
                    // the index then rechecks the element that shifted into this slot.
                    this.parts[localVar_i].Dispose();
                    this.parts.RemoveAt(localVar_i);
                    localVar_i--;
                    continue;
                }

                localVar_list.Add(localVar_key);
            }
        }

        /// <summary>
        /// Disposes and clears all parts and empties the buffer in place; unlike Dispose, it keeps
        /// the buffer and context, so the container can be filled again.
        /// </summary>
        public override bool Reset()
        {
            foreach (TextNode.TextContainer.TextPart part in this.parts)
            {
                part.Dispose();
            }

            this.parts.Clear();
            this.buffer.Length = 0;
            this.currentPart = null;
            this.lookup = null;
            this.IsFinal = false;
            return true;
        }

        /// <summary>
        /// Parts are disposed first so their builders go back to the pool; the container's own
        /// buffer is then released through context before context is nulled.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                foreach (TextNode.TextContainer.TextPart part in this.parts)
                {
                    part.Dispose();
                }

                this.parts.Clear();
                this.context.GetBuilderPool().Release(this.buffer);
                this.currentPart = null;
                this.lookup = null;
                this.context = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        protected IContext context;
        protected System.Text.StringBuilder buffer;
        private ILookup lookup;
        public TextPart currentPart;
        public bool IsFinal;
        /// <summary>
        /// Lookups on this list scan linearly and stop at the first name that matches.
        /// </summary>
        public PartList parts;
        #endregion

        internal sealed class TextPart : TextNode
        {
            #region Constructors
            /// <summary>
            /// Borrows one builder for the name and one for the value from the pool; Dispose
            /// returns both.
            /// </summary>
            public TextPart(IContext xmlFactory) : base(AttributeKind.Attribute)
            {
                this.context = xmlFactory;
                this.Name = xmlFactory.GetBuilderPool().Acquire();
                this.Value = xmlFactory.GetBuilderPool().Acquire();
            }
            #endregion

            #region Methods
            protected override void Dispose(bool disposing)
            {
                if (disposing == true)
                {
                    // Both builders go back before context is cleared, because the release needs
                    // context.
                    this.context.GetBuilderPool().Release(this.Name);
                    this.context.GetBuilderPool().Release(this.Value);
                    this.Name = null;
                    this.Value = null;
                    this.context = null;
                    this.lookup = null;
                }

                base.Dispose(disposing);
            }
            #endregion

            #region Fields
            private IContext context;
            public System.Text.StringBuilder Name;
            public System.Text.StringBuilder Value;
            private ILookup lookup;
            #endregion
        }

        /// <summary>
        /// Each lookup converts every part name to a string, allocating one string per part per
        /// call, and the first match wins.
        /// </summary>
        internal sealed class PartList : System.Collections.Generic.List<TextNode.TextContainer.TextPart>
        {
            #region Methods
            public bool ContainsName(string localRef_key)
            {
                foreach (TextNode.TextContainer.TextPart localRef_part in this)
                {
                    if (localRef_part.Name.ToString().Equals(localRef_key) == true)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Returns true as soon as any part name satisfies NameMatcher.MatchesAny against the
            /// given keys, and false for an empty list.
            /// </summary>
            public bool MatchesAnyName(string[] keys)
            {
                foreach (TextNode.TextContainer.TextPart localRef_part in this)
                {
                    if (NameMatcher.MatchesAny(localRef_part.Name.ToString(), keys) == true)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Returns null when no part has the name, so callers can tell a missing part from one
            /// whose value is empty.
            /// </summary>
            public string GetValue(string localRef_key)
            {
                foreach (TextNode.TextContainer.TextPart localRef_part in this)
                {
                    if (localRef_part.Name.ToString().Equals(localRef_key) == true)
                    {
                        return localRef_part.Value.ToString();
                    }
                }

                return null;
            }
            #endregion
        }
    }

    internal sealed class TextBuilderNode : TextNode
    {
        #region Methods
        /// <summary>
        /// Empties the main buffer in place and returns the optional name and value builders to the
        /// pool; nulling them afterwards keeps a second Reset or a later Dispose from releasing
        /// them twice.
        /// </summary>
        public override bool Reset()
        {
            this.buffer.Length = 0;
            this.IsPending = false;
            if (this.nameBuffer != null)
            {
                this.context.GetBuilderPool().Release(this.nameBuffer);
            }

            if (this.valueBuffer != null)
            {
                this.context.GetBuilderPool().Release(this.valueBuffer);
            }

            this.nameBuffer = null;
            this.valueBuffer = null;
            return true;
        }

        /// <summary>
        /// The main buffer is released unconditionally, while the name and value builders are
        /// released only when present.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                this.context.GetBuilderPool().Release(this.buffer);
                if (this.nameBuffer != null)
                {
                    this.context.GetBuilderPool().Release(this.nameBuffer);
                }

                if (this.valueBuffer != null)
                {
                    this.context.GetBuilderPool().Release(this.valueBuffer);
                }

                this.buffer = null;
                this.nameBuffer = null;
                this.valueBuffer = null;
                this.context = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private IContext context;
        private System.Text.StringBuilder buffer;
        private System.Text.StringBuilder nameBuffer;
        private System.Text.StringBuilder valueBuffer;
        public bool IsPending;
        #endregion
    }

    internal sealed class ReportNode : TextNode.TextContainer
    {
        #region Methods
        /// <summary>
        /// Example: with qualified name x:a, IsFinal true gives &lt;x:a
        /// rdf:parseType="Resource"&gt; and false gives the self-closing &lt;x:a/&gt;.
        /// </summary>
        public override string ToString()
        {
            if (this.IsFinal == true)
            {
                return "<" + this.GetQualifiedName() + " rdf:parseType=\"Resource\">";
            }

            return "<" + this.GetQualifiedName() + "/>";
        }
        #endregion
    }

    internal sealed class WhitespaceNode : TextNode
    {
        #region Methods
        /// <summary>
        /// Computes the result once and stores it in a nullable cache. An empty buffer counts as
        /// blank; otherwise the node is blank only if every character is a space, tab, newline,
        /// form feed or carriage return.
        /// </summary>
        public bool IsBlank()
        {
            if (this.blankCache == null)
            {
                this.blankCache = true;
                // The length is read once before the loop, and the first non-blank character ends
                // the scan.
                for (int localVar_i = this.buffer.Length, localVar_i1 = 0; localVar_i1 < localVar_i; localVar_i1 ++)
                {
                    char localVar_ch = this.buffer[localVar_i1];
                    if (localVar_ch != ' ' && localVar_ch != '\t' && localVar_ch != '\n' && localVar_ch != '\f' && localVar_ch != '\r')
                    {
                        this.blankCache = false;
                        break;
                    }
                }
            }

            return this.blankCache.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // Release comes before context is nulled, since the pool is reached through
                // context.
                this.context.GetBuilderPool().Release(this.buffer);
                this.context = null;
                this.buffer = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private IContext context;
        private System.Text.StringBuilder buffer;
        private bool? blankCache;
        #endregion
    }
}
