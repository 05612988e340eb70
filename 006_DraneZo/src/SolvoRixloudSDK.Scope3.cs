/*
 * Lexical scope chain that maps identifier nodes to PartKey entries, with name lookups falling
 * back to the parent scope.
 */
using System;
using System.Collections.Generic;

internal sealed class Scope3
{
		private Scope3 parent;

        private System.Collections.Generic.Dictionary<PrivateIdentifierNode, PartKey> entries;

        /// <summary>
        /// A null parent makes this the outermost scope, and the entry map starts empty.
        /// </summary>
        public Scope3(Scope3 parent)
        {
            this.SetParent(parent);
            this.SetEntries(new System.Collections.Generic.Dictionary<PrivateIdentifierNode, PartKey>());
        }

        internal Scope3 GetParent() { return this.parent; }

        private void SetParent(Scope3 value) { this.parent = value; }

        internal System.Collections.Generic.Dictionary<PrivateIdentifierNode, PartKey> GetEntries() { return this.entries; }

        private void SetEntries(System.Collections.Generic.Dictionary<PrivateIdentifierNode, PartKey> value) { this.entries = value; }

        /// <summary>
        /// Scans the values linearly, because the dictionary is keyed by node and not by name. An
        /// inner match shadows outer ones, and null means no scope in the chain has the name.
        /// </summary>
        public PartKey Find(string name)
        {
            foreach (var element in this.GetEntries())
            {
                if (string.Equals(element.Value.GetCachedName(), name, StringComparison.Ordinal))
                    return element.Value;
            }
                
            if (this.GetParent() != null)            
                return this.GetParent().Find(name);
            
            return null;
        }
}
