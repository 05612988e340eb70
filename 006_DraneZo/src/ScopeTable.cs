/*
 * Wraps one Expression3 and writes it to an IVisitorHost between a document start and a document
 * end event. Before writing, it can walk the expression graph with RenameVisitor and give each
 * expression reached more than once an owner id not shared with the others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

sealed class ScopeTable {
    
    private Expression3 store;

	public ScopeTable(Expression3 fileSpecification) {
        this.SetStore(fileSpecification);
    }

	public ScopeTable(string attachmentPath) {
        this.SetStore(new NamedReference3(attachmentPath));

    }
    internal Expression3 GetStore() {
        return this.store;
    }
    
    private void SetStore(Expression3 value) {
        this.store = value;
    }
    
    private void RenameDuplicates() {
	    new RenameVisitor().Rename(this);
    }

	internal void WriteTo(IVisitorHost writer) {
        this.WriteTo(writer, false);
    }

	/// <summary>
	/// Renaming runs first, so the emitted expressions already carry their new ids.
	/// </summary>
	internal void WriteTo(IVisitorHost writer, bool renameDuplicates) {
        if (renameDuplicates) {
            this.RenameDuplicates();
        }

        writer.Host(new DocumentStartEvent());
        
        this.GetStore().Emit(writer, new ItemSetHolder());

        writer.Host(new DocumentEndEvent(false));
    }
    
	public void Accept(IVisitor7 node) {
        node.Visit(this);
    }

    internal IEnumerable<Expression3> GetItems() {
        return GetStore().Enumerate();
    }

	private sealed class RenameVisitor : RecursiveVisitor {
		
	    private readonly HashSet<AnchorValue> usedIds = new ();

	    // Value: true once the expression has been met a second time
	    private readonly Dictionary<Expression3, bool> visited = new ();

        /// <summary>
        /// Only expressions met at least twice are renamed. Each keeps its owner id unless fycs()
        /// holds for it or another renamed expression already took that id; then random
        /// non-negative numbers are drawn until one is unused.
        /// </summary>
        public void Rename(ScopeTable table) {
	        // Reinitialize the cache
	        this.usedIds.Clear();
	        this.visited.Clear();

	        table.Accept(this);

	        AnchorValue uniqueId;
	        var rnd = new Random();
	        foreach (var kv in this.visited) {
	            if (!kv.Value)
	                continue;
	            if (kv.Key.GetOwner().fycs() || this.usedIds.Contains(kv.Key.GetOwner())) {
	                do {
	                    uniqueId = new AnchorValue(rnd.Next().ToString(CultureInfo.InvariantCulture));
	                } while (this.usedIds.Contains(uniqueId));
	            } else {
	                uniqueId = kv.Key.GetOwner();
	            }

	            this.usedIds.Add(uniqueId);
	            kv.Key.SetOwner(uniqueId);
	        }
	    }

	    /// <summary>
	    /// Returns true only on the second meeting, when it flips the entry to true; a first
	    /// meeting adds false and returns false.
	    /// </summary>
	    private bool MarkVisited(Expression3 expression) {
		    if (this.visited.TryGetValue(expression, out var repeated)) {
			    if (!repeated)
				    this.visited[expression] = true;

			    return !repeated;
		    }

		    this.visited.Add(expression, false);
		    return false;
	    }
		
	    /// <inheritdoc cref="IVisitor7.Visit(NamedReference3)"/>
	    public override void Visit(NamedReference3 files) {
		    this.MarkVisited(files);
	    }

	    /// <inheritdoc cref="IVisitor7.Visit(Block)"/>
	    public override void Visit(Block fileSpecification) {
		    // Children are walked unless this call is the second meeting.
		    if (!this.MarkVisited(fileSpecification))
			    base.Visit(fileSpecification);
	    }

	    /// <inheritdoc cref="IVisitor7.Visit(CompositeExpression)"/>
	    public override void Visit(CompositeExpression fileSpecification) {
		    if (!this.MarkVisited(fileSpecification))
			    base.Visit(fileSpecification);
	    }
	}
}
