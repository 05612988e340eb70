/*
 * Implements a mutable ordered tree in which every node keeps its parent, its own child list, its
 * position in the parent's list and a value. Each insert, remove, move and wrap operation works
 * through Detach, InsertChildAt, RemoveChildAt and direct list edits, and each one renumbers the
 * siblings after the changed slot so that index stays equal to the list position. Traversal and
 * search helpers collect nodes depth-first or breadth-first in either child order. Equality is by
 * reference only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
internal sealed class TreeNode<T> : IEquatable<TreeNode<T>> {
  /// <summary>
  /// This is null for a root. IsOnlyChild treats a root as an only child, which keeps the sibling
  /// methods from touching a missing parent.
  /// </summary>
  private TreeNode<T> parent;
  /// <summary>
  /// Every constructor call shown supplies a list, so this field is not null. It also serves as the
  /// hash source.
  /// </summary>
  private readonly System.Collections.Generic.List<TreeNode<T>> children;
  /// <summary>
  /// Equals this node's position in parent.children, and is 0 for a root. Every mutation below
  /// keeps that rule by shifting later siblings up or down by one.
  /// </summary>
  private int index;
  private T value;

  internal TreeNode() {
    this.parent = null;
    this.index = 0;
    this.children = new System.Collections.Generic.List<TreeNode<T>>(0);
  }
  
  /// <summary>
  /// Used only by the Create* methods, which pass a fresh empty list and the slot they are about to
  /// insert into.
  /// </summary>
  private TreeNode(TreeNode<T> parent, System.Collections.Generic.List<TreeNode<T>> children, int index) {
    this.parent = parent;
    this.index = index;
    this.children = children;
  }
  
  internal TreeNode<T> GetParent() {
    return this.parent;
  }
  
  internal bool IsRoot() {
    return this.parent == null;
  }
  
  /// <summary>
  /// Walks parent links until the topmost node is reached. A root returns itself.
  /// </summary>
  internal TreeNode<T> GetRoot() {
    if (this.parent == null) {
      return this;
    }
    
    TreeNode<T> root = this.GetParent();
    for (TreeNode<T> node = this.GetParent(); node != null; node = node.GetParent()) {
      root = node;
    }
    
    return root;
  }
  
  /// <summary>
  /// Ancestors are gathered nearest-first and then reordered. For D under C under B under root A:
  /// (false,false) gives [C,B,A], (true,false) gives [D,C,B,A], (false,true) gives [A,B,C], and
  /// (true,true) gives [A,B,C,D].
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> GetPath(bool includeSelf, bool fromRoot) {
    System.Collections.Generic.List<TreeNode<T>> path = new System.Collections.Generic.List<TreeNode<T>>((includeSelf ? 1 : 0));
    if (this.IsRoot()) {
      if (includeSelf) {
        path.Add(this);
      }
      
      return path;
    }
    
    for (TreeNode<T> ancestor = this.GetParent(); ancestor != null; ancestor = ancestor.GetParent()) {
      path.Add(ancestor);
    }
    
    if (!includeSelf && !fromRoot) {
      return path;
    }
    
    if (includeSelf && !fromRoot) {
      path.Insert(0, this);
      return path;
    }
    
    if (!includeSelf) {
      path.Reverse();
      return path;
    }
    
    path.Reverse();
    path.Add(this);
    return path;
  }
  
  /// <summary>
  /// A root is level 1, and each step down adds one. D in the chain A-B-C-D is level 4, the count
  /// of itself plus its three ancestors.
  /// </summary>
  internal int GetLevel() {
    if (this.parent == null) {
      return 1;
    }
    
    return this.GetPath(true, false).Count;
  }
  
  /// <summary>
  /// Level 1 is the nearest or farthest ancestor depending on fromRoot, and level must be below
  /// this node's own level. Example: at level 4, nearest-first with level 1 walks 0 extra steps past
  /// the parent, while fromRoot with level 1 walks 2 steps and reaches the root.
  /// </summary>
  internal TreeNode<T> GetAncestorAt(int level, bool fromRoot) {
    if (level < 1) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069192384), (object) level, StringResolver.bsm(-1069192355));
    }
    
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069192420));
    }
    
    int depth = this.GetLevel();
    if (level >= depth) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069192470), (object) level, string.Format(StringResolver.bsm(-1069192473), (object) depth, (object) (depth - 1), (object) level));
    }
    
    int steps = (fromRoot ? (depth - level) : level) - 1;
    TreeNode<T> ancestor = this.parent;
    // The step count is at most depth-2, which is exactly the number of steps from the parent to
    // the root. So ancestor never walks past the root here.
    while (steps > 0) {
      steps--;
      ancestor = ancestor.parent;
    }
    
    return ancestor;
  }
  
  /// <summary>
  /// Makes an empty wrapper take this node's place and then moves this node inside it. If this node
  /// is a root, the wrapper simply becomes its new parent and root. The node itself is returned,
  /// not the wrapper.
  /// </summary>
  internal TreeNode<T> WrapInParent(TreeNode<T> wrapper) {
    if (wrapper == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069192609));
    }
    
    if (!wrapper.IsChildless()) {
      throw new System.ArgumentException(StringResolver.bsm(-1069192620), StringResolver.bsm(-1069192698));
    }
    
    // The wrapper is detached before this.index is read. If the wrapper was an earlier sibling,
    // removing it shifts this node's index down by one.
    wrapper.Detach();
    TreeNode<T> oldParent = this.parent;
    if (oldParent == null) {
      wrapper.AppendChild(this);
      return this;
    }
    
    // The old index is saved before Detach, because RemoveChildAt resets the removed node's index
    // to 0.
    int oldIndex = this.index;
    this.Detach();
    oldParent.InsertChildAt(wrapper, oldIndex);
    wrapper.AppendChild(this);
    return this;
  }
  
  internal bool IsEmptyTree() {
    return this.parent == null && CollectionHelpers.IsEmpty<TreeNode<T>>(this.children);
  }
  
  /// <summary>
  /// Removes this node, with its subtree, from its parent through RemoveChildAt, which renumbers
  /// later siblings and makes this node a root. On a root this does nothing.
  /// </summary>
  internal TreeNode<T> Detach() {
    if (this.IsRoot()) {
      return this;
    }
    
    TreeNode<T> oldParent = this.parent;
    int oldIndex = this.index;
    oldParent.RemoveChildAt(oldIndex);
    return this;
  }
  
  /// <summary>
  /// Replaces this node with its children in the same slot. For parent [A,X,B] with X holding
  /// [c1,c2], the result is [A,c1,c2,B], and X is returned as a childless root.
  /// </summary>
  internal TreeNode<T> Unwrap() {
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069192685));
    }
    
    TreeNode<T> oldParent = this.parent;
    int oldIndex = this.index;
    // Children are removed first, then this node is detached. Each child is then inserted at the
    // next position, starting from the saved index, which keeps their order.
    System.Collections.Generic.List<TreeNode<T>> removedChildren = this.RemoveChildren();
    TreeNode<T> detached = this.Detach();
    int position = oldIndex;
    foreach (TreeNode<T> child in removedChildren) {
      oldParent.InsertChildAt(child, position);
      position++;
    }
    
    return detached;
  }
  
  internal T GetValue() {
    return this.value;
  }
  
  internal void SetValue(T value) {
    this.value = value;
  }
  
  internal bool IsOnlyChild() {
    if (this.IsRoot()) {
      return true;
    }
    
    return this.parent.children.Count == 1;
  }
  
  internal TreeNode<T> GetPreviousSibling() {
    if (this.IsOnlyChild()) {
      return null;
    }
    
    if (this.index == 0) {
      return null;
    }
    
    return this.parent.children[this.index - 1];
  }
  
  internal System.Collections.Generic.List<TreeNode<T>> GetLeadingSiblings() {
    if (this.IsOnlyChild()) {
      return new System.Collections.Generic.List<TreeNode<T>>(0);
    }
    
    if (this.index == 0) {
      return new System.Collections.Generic.List<TreeNode<T>>(0);
    }
    
    return this.parent.children.GetRange(0, this.index);
  }
  
  internal TreeNode<T> GetNextSibling() {
    if (this.IsOnlyChild()) {
      return null;
    }
    
    if (this.index == this.parent.children.Count - 1) {
      return null;
    }
    
    return this.parent.children[this.index + 1];
  }
  
  /// <summary>
  /// For index 1 among four siblings, this returns GetRange(2, 2), the last two. A root or a last
  /// child gets an empty list.
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> GetTrailingSiblings() {
    if (this.IsOnlyChild() || this.index == this.parent.children.Count - 1) {
      return new System.Collections.Generic.List<TreeNode<T>>(0);
    }
    
    return this.parent.children.GetRange(this.index + 1, this.parent.children.Count - this.index - 1);
  }
  
  internal int GetIndex() {
    return this.index;
  }
  
  /// <summary>
  /// This does not just fetch the previous sibling. Through MoveToSiblingIndex it swaps this node
  /// with that sibling and returns this node. The first child and a root are left in place.
  /// </summary>
  internal TreeNode<T> GetPreviousOrSelf() {
    if (this.IsOnlyChild()) {
      return this;
    }
    
    if (this.index == 0) {
      return this;
    }
    
    return this.MoveToSiblingIndex(this.index - 1);
  }
  
  /// <summary>
  /// Swaps this node with its next sibling. For the last child, index+1 is clamped back to its own
  /// index, so the swap is a no-op.
  /// </summary>
  internal TreeNode<T> GetNextOrSelf() {
    if (this.IsOnlyChild()) {
      return this;
    }
    
    return this.MoveToSiblingIndex(this.index + 1);
  }
  
  /// <summary>
  /// Swaps this node into slot 0 with whatever node is there. Other siblings keep their slots.
  /// </summary>
  internal TreeNode<T> GetFirstSibling() {
    return this.MoveToSiblingIndex(0);
  }
  
  internal TreeNode<T> GetLastSibling() {
    if (this.IsRoot()) {
      return this;
    }
    
    return this.MoveToSiblingIndex(this.parent.children.Count - 1);
  }
  
  /// <summary>
  /// Exchanges positions with the node at newIndex rather than shifting the siblings in between.
  /// For [A,B,C,D], moving A to 2 gives [C,B,A,D]. A negative index throws, and an index past the
  /// end is clamped to the last slot.
  /// </summary>
  internal TreeNode<T> MoveToSiblingIndex(int newIndex) {
    if (newIndex < 0) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191797), (object) newIndex, StringResolver.bsm(-1069191808));
    }
    
    if (this.IsOnlyChild()) {
      return this;
    }
    
    System.Collections.Generic.List<TreeNode<T>> siblings = this.GetParent().children;
    if (siblings.Count == 1) {
      this.index = 0;
      return this;
    }
    
    if (newIndex == this.index) {
      return this;
    }
    
    if (newIndex >= siblings.Count) {
      newIndex = siblings.Count - 1;
    }
    
    int oldIndex = this.index;
    TreeNode<T> other = siblings[newIndex];
    // Both nodes' index fields are updated after the swap so they match their new list slots.
    CollectionHelpers.Swap<TreeNode<T>>(siblings, this.index, newIndex);
    this.index = newIndex;
    other.index = oldIndex;
    return this;
  }
  
  /// <summary>
  /// Inserts a new empty node at this node's slot, which pushes this node and all later siblings
  /// one place right. The new node's value is default(T).
  /// </summary>
  internal TreeNode<T> CreatePreviousSibling() {
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069191750));
    }
    
    int position = this.index;
    TreeNode<T> sibling = new TreeNode<T>(this.parent, new System.Collections.Generic.List<TreeNode<T>>(0), position);
    System.Collections.Generic.List<TreeNode<T>> siblings = this.parent.children;
    siblings.Insert(position, sibling);
    this.index = position + 1;
    // The loop starts at position+2 because the new node (at position) and this node (at
    // position+1) already have correct indexes. For [A,X,B] with X at 1, the result is [A,N,X,B],
    // and B moves from 2 to 3.
    for (int i = position + 2; i < siblings.Count; i++) {
      siblings[i].index++;
    }
    
    return sibling;
  }
  
  /// <summary>
  /// Inserts a new empty node directly after this one. Only the siblings beyond the new slot are
  /// shifted up.
  /// </summary>
  internal TreeNode<T> CreateNextSibling() {
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069191874));
    }
    
    int position = this.index + 1;
    TreeNode<T> sibling = new TreeNode<T>(this.parent, new System.Collections.Generic.List<TreeNode<T>>(0), position);
    System.Collections.Generic.List<TreeNode<T>> siblings = this.parent.children;
    siblings.Insert(position, sibling);
    for (int i = position + 1; i < siblings.Count; i++) {
      siblings[i].index++;
    }
    
    return sibling;
  }
  
  /// <summary>
  /// Moves node, with its subtree, from wherever it was to the slot just before this node. This
  /// node and the later siblings shift right.
  /// </summary>
  internal TreeNode<T> InsertBefore(TreeNode<T> node) {
    if (node == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069192013));
    }
    
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069192120));
    }
    
    node.Detach();
    node.parent = this.parent;
    // The position is read after node.Detach, because detaching an earlier sibling of this node
    // lowers this.index by one.
    int position = this.index;
    node.index = position;
    this.parent.children.Insert(position, node);
    this.index = position + 1;
    for (int i = position + 2; i < this.parent.children.Count; i++) {
      this.parent.children[i].index++;
    }
    
    return node;
  }
  
  /// <summary>
  /// Moves node, with its subtree, to the slot right after this node. Only the siblings beyond it
  /// are renumbered.
  /// </summary>
  internal TreeNode<T> InsertAfter(TreeNode<T> node) {
    if (node == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069191226));
    }
    
    if (this.IsRoot()) {
      throw new System.InvalidOperationException(StringResolver.bsm(-1069191213));
    }
    
    node.Detach();
    node.parent = this.parent;
    int position = this.index + 1;
    node.index = position;
    this.parent.children.Insert(position, node);
    for (int i = position + 1; i < this.parent.children.Count; i++) {
      this.parent.children[i].index++;
    }
    
    return node;
  }
  
  /// <summary>
  /// Returns a copy, so changing the returned list does not change the tree. Changing the nodes in
  /// it does.
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> GetChildList() {
    if (this.children != null) {
      return new System.Collections.Generic.List<TreeNode<T>>(this.children);
    }
    
    return new System.Collections.Generic.List<TreeNode<T>>(0);
  }
  
  internal int GetChildCount() {
    return this.children.Count;
  }
  
  internal TreeNode<T> GetFirstChild() {
    if (CollectionHelpers.IsEmpty<TreeNode<T>>(this.children)) {
      return null;
    }
    
    return this.children[0];
  }
  
  internal TreeNode<T> GetLastChild() {
    if (CollectionHelpers.IsEmpty<TreeNode<T>>(this.children)) {
      return null;
    }
    
    return this.children[this.children.Count - 1];
  }
  
  internal TreeNode<T> GetChild(int childIndex) {
    if (childIndex < 0) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191318), (object) childIndex, StringResolver.bsm(-1069191321));
    }
    
    if (childIndex >= this.children.Count) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191401), (object) childIndex, string.Format(StringResolver.bsm(-1069191380), (object) this.children.Count));
    }
    
    return this.children[childIndex];
  }
  
  internal bool IsChildless() {
    return CollectionHelpers.IsEmpty<TreeNode<T>>(this.children);
  }
  
  /// <summary>
  /// Empties this node's list and returns the former children in order. Each one becomes a root
  /// with index 0 but keeps its own subtree.
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> RemoveChildren() {
    if (this.IsChildless()) {
      return new System.Collections.Generic.List<TreeNode<T>>(0);
    }
    
    System.Collections.Generic.List<TreeNode<T>> removed = new System.Collections.Generic.List<TreeNode<T>>(this.children);
    this.children.Clear();
    foreach (TreeNode<T> child in removed) {
      child.parent = null;
      child.index = 0;
    }
    
    return removed;
  }
  
  /// <summary>
  /// A negative index always throws. A childless node returns null for any other index, and an
  /// index past the end throws.
  /// </summary>
  internal TreeNode<T> RemoveChildAt(int childIndex) {
    if (childIndex < 0) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191432), (object) childIndex, StringResolver.bsm(-1069191435));
    }
    
    if (this.IsChildless()) {
      return null;
    }
    
    if (childIndex >= this.children.Count) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191520), (object) childIndex, string.Format(StringResolver.bsm(-1069191491), (object) childIndex, (object) this.children.Count));
    }
    
    TreeNode<T> removed = this.children[childIndex];
    this.children.RemoveAt(childIndex);
    // Every child after the removed slot moves down one, so the indexes stay equal to list
    // positions.
    for (int i = childIndex; i < this.children.Count; i++) {
      this.children[i].index--;
    }
    
    removed.parent = null;
    removed.index = 0;
    return removed;
  }
  
  internal TreeNode<T> CreateFirstChild() {
    return this.CreateChildAt(0);
  }
  
  internal TreeNode<T> PrependChild(TreeNode<T> child) {
    return this.InsertChildAt(child, 0);
  }
  
  internal TreeNode<T> CreateChild() {
    if (this.IsChildless()) {
      return this.CreateChildAt(0);
    }
    
    return this.CreateChildAt(this.children.Count);
  }
  
  /// <summary>
  /// Throws when TreeNodeHelper.GetRelation reports MatchResult.Ancestor for this node and child.
  /// Otherwise the child is placed at the end.
  /// </summary>
  internal TreeNode<T> AppendChild(TreeNode<T> child) {
    if (TreeNodeHelper.GetRelation<T>(this, child) == MatchResult.Ancestor) {
      throw new System.ArgumentException(StringResolver.bsm(-1069191555), StringResolver.bsm(-1069191647));
    }
    
    if (this.IsChildless()) {
      return this.InsertChildAt(child, 0);
    }
    
    return this.InsertChildAt(child, this.children.Count);
  }
  
  /// <summary>
  /// Creates an empty child at position, clamped to the range 0..Count. For example, position 10
  /// with three children becomes 3, so the child is appended.
  /// </summary>
  internal TreeNode<T> CreateChildAt(int position) {
    if (position < 0) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069191618));
    }
    
    if (this.children.Count == 0) {
      position = 0;
    } else if (position >= this.children.Count) {
      position = this.children.Count;
    }
    
    TreeNode<T> child = new TreeNode<T>(this, new System.Collections.Generic.List<TreeNode<T>>(0), position);
    this.children.Insert(position, child);
    for (int i = position + 1; i < this.children.Count; i++) {
      this.children[i].index++;
    }
    
    return child;
  }
  
  /// <summary>
  /// Moves child, with its subtree, under this node at position, clamped to the end. The
  /// GetRelation check made in AppendChild is not repeated here.
  /// </summary>
  internal TreeNode<T> InsertChildAt(TreeNode<T> child, int position) {
    if (child == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069194805));
    }
    
    if (position < 0) {
      throw new System.ArgumentOutOfRangeException(StringResolver.bsm(-1069194816));
    }
    
    int target = position;
    // The child is detached before clamping. If the child already belongs to this node, the list
    // is one shorter by then, and both the clamp and the insert use that shortened list.
    child.Detach();
    if (this.children.Count == 0) {
      target = 0;
    } else if (position >= this.children.Count) {
      target = this.children.Count;
    }
    
    child.parent = this;
    child.index = target;
    if (target - this.children.Count == 1) {
      this.children.Add(child);
    } else {
      this.children.Insert(target, child);
    }
    
    for (int i = target + 1; i < this.children.Count; i++) {
      this.children[i].index++;
    }
    
    return child;
  }
  
  /// <summary>
  /// Moves all of this node's children, in order, into an empty container, then appends the
  /// container as this node's last child. For X[a,b] and an empty C, the result is X[C[a,b]].
  /// </summary>
  internal TreeNode<T> MoveChildrenInto(TreeNode<T> container) {
    if (container == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069194787));
    }
    
    if (this == container) {
      throw new System.ArgumentException(StringResolver.bsm(-1069194774), StringResolver.bsm(-1069194873));
    }
    
    if (!container.IsChildless()) {
      throw new System.ArgumentException(StringResolver.bsm(-1069194852), StringResolver.bsm(-1069194944));
    }
    
    if (!this.IsChildless()) {
      foreach (TreeNode<T> child in this.RemoveChildren()) {
        container.AppendChild(child);
      }
    }
    
    this.AppendChild(container);
    return container;
  }
  
  /// <summary>
  /// Collects this node's subtree, with this node first. Depth-first order is pre-order. Backward
  /// visits children right to left at every level rather than reversing the whole list. For
  /// A[B[D,E],C[F]]: depth-first forward gives A,B,D,E,C,F; depth-first backward gives A,C,F,B,E,D;
  /// breadth-first forward gives A,B,C,D,E,F; and breadth-first backward gives A,C,B,F,E,D.
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> TraverseFromSelf(TraversalStrategy strategy, ScanDirection direction) {
    // Values outside the defined enum members are rejected before the switch, so the default
    // branches below only run for defined values that are not listed in the switch.
    if (!System.Enum.IsDefined(strategy.GetType(), strategy)) {
      throw new System.ComponentModel.InvalidEnumArgumentException(
        StringResolver.bsm(-1069194915), (int)((byte) strategy), 
        strategy.GetType()
      );
    }
    
    if (!System.Enum.IsDefined(direction.GetType(), direction)) {
      throw new System.ComponentModel.InvalidEnumArgumentException(
        StringResolver.bsm(-1069194911), (int)((byte) direction), 
        direction.GetType()
      );
    }
    
    switch (strategy) {
      case TraversalStrategy.DepthFirst:
        switch (direction) {
          case ScanDirection.Forward:
            return TreeNode<T>.CollectDepthFirstForward(this);
          
          case ScanDirection.Backward:
            return TreeNode<T>.CollectDepthFirstBackward(this);
          
          default:
            throw new System.InvalidOperationException(StringResolver.bsm(-1069194895) + direction.ToString());
        }
      
      case TraversalStrategy.BreadthFirst:
        switch (direction) {
          case ScanDirection.Forward:
            return TreeNode<T>.CollectBreadthFirstForward(this);
          
          case ScanDirection.Backward:
            return TreeNode<T>.CollectBreadthFirstBackward(this);
          
          default:
            throw new System.InvalidOperationException(StringResolver.bsm(-1069194895) + direction.ToString());
        }
      
      default:
        throw new System.InvalidOperationException(StringResolver.bsm(-1069194895) + strategy.ToString());
    }
  }
  
  /// <summary>
  /// Does the same as TraverseFromSelf, but starts from GetRoot, so the whole tree is returned no
  /// matter which node the call is made on.
  /// </summary>
  internal System.Collections.Generic.List<TreeNode<T>> TraverseFromRoot(TraversalStrategy strategy, ScanDirection direction) {
    if (!System.Enum.IsDefined(strategy.GetType(), strategy)) {
      throw new System.ComponentModel.InvalidEnumArgumentException(
        StringResolver.bsm(-1069194915), (int)((byte) strategy), 
        strategy.GetType()
      );
    }
    
    if (!System.Enum.IsDefined(direction.GetType(), direction)) {
      throw new System.ComponentModel.InvalidEnumArgumentException(
        StringResolver.bsm(-1069194911), (int)((byte) direction), 
        direction.GetType()
      );
    }
    
    TreeNode<T> root = this.GetRoot();
    switch (strategy) {
      case TraversalStrategy.DepthFirst:
        switch (direction) {
          case ScanDirection.Forward:
            return TreeNode<T>.CollectDepthFirstForward(root);
          
          case ScanDirection.Backward:
            return TreeNode<T>.CollectDepthFirstBackward(root);
          
          default:
            throw new System.InvalidOperationException(StringResolver.bsm(-1069194895) + direction.ToString());
        }
      
      case TraversalStrategy.BreadthFirst:
        switch (direction) {
          case ScanDirection.Forward:
            return TreeNode<T>.CollectBreadthFirstForward(root);
          
          case ScanDirection.Backward:
            return TreeNode<T>.CollectBreadthFirstBackward(root);
          
          default:
            throw new System.InvalidOperationException(StringResolver.bsm(-1069194992) + direction.ToString());
        }
      
      default:
        throw new System.InvalidOperationException(StringResolver.bsm(-1069194992) + strategy.ToString());
    }
  }
  
  /// <summary>
  /// Searches breadth-first from this node, testing this node first. It returns the first match in
  /// level order, or null if nothing matches. Backward enqueues children right to left, so at equal
  /// depth the rightmost match wins.
  /// </summary>
  internal TreeNode<T> FindNode(System.Predicate<TreeNode<T>> match, ScanDirection direction) {
    if (match == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069194953));
    }
    
    System.Collections.Generic.Queue<TreeNode<T>> queue = new System.Collections.Generic.Queue<TreeNode<T>>();
    queue.Enqueue(this);
    switch (direction) {
      case ScanDirection.Forward:
        while (queue.Count > 0) {
          TreeNode<T> current = queue.Dequeue();
          if (match(current)) {
            return current;
          }
          
          for (int i = 0; i < current.children.Count; i++) {
            TreeNode<T> child = current.children[i];
            queue.Enqueue(child);
          }
        }
        break;
      
      case ScanDirection.Backward:
        while (queue.Count > 0) {
          TreeNode<T> current = queue.Dequeue();
          if (match(current)) {
            return current;
          }
          
          for (int i = current.children.Count - 1; i >= 0; i--) {
            TreeNode<T> child = current.children[i];
            queue.Enqueue(child);
          }
        }
        break;
      
      default:
        throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.bsm(-1069194911), (int)((byte) direction), direction.GetType());
    }
    
    return null;
  }
  
  /// <summary>
  /// Counts this node's subtree with a full depth-first walk. Excluding self, a leaf gives 0.
  /// </summary>
  internal int CountDescendants(bool includeSelf) {
    int count = this.TraverseFromSelf(TraversalStrategy.DepthFirst, ScanDirection.Forward).Count;
    if (includeSelf) {
      return count;
    }
    
    return count - 1;
  }
  
  /// <summary>
  /// Counts every node in the tree that holds this node, starting from its root.
  /// </summary>
  internal int CountTreeNodes(bool includeRoot) {
    int count = this.TraverseFromRoot(TraversalStrategy.DepthFirst, ScanDirection.Forward).Count;
    if (includeRoot) {
      return count;
    }
    
    return count - 1;
  }
  
  private static System.Collections.Generic.List<TreeNode<T>> CollectDepthFirstForward(TreeNode<T> start) {
    System.Collections.Generic.List<TreeNode<T>> result = new System.Collections.Generic.List<TreeNode<T>>((start.children.Count + 1));
    System.Collections.Generic.Stack<TreeNode<T>> stack = new System.Collections.Generic.Stack<TreeNode<T>>();
    stack.Push(start);
    while (stack.Count > 0) {
      TreeNode<T> current = stack.Pop();
      result.Add(current);
      // Children are pushed from last to first, so the first child is popped next, which gives
      // left-to-right pre-order.
      for (int i = current.children.Count - 1; i >= 0; i--) {
        TreeNode<T> child = current.children[i];
        stack.Push(child);
      }
    }
    
    return result;
  }
  
  private static System.Collections.Generic.List<TreeNode<T>> CollectDepthFirstBackward(TreeNode<T> start) {
    System.Collections.Generic.List<TreeNode<T>> result = new System.Collections.Generic.List<TreeNode<T>>((start.children.Count + 1));
    System.Collections.Generic.Stack<TreeNode<T>> stack = new System.Collections.Generic.Stack<TreeNode<T>>();
    stack.Push(start);
    while (stack.Count > 0) {
      TreeNode<T> current = stack.Pop();
      result.Add(current);
      // Children are pushed from first to last, so the last child is popped first, which mirrors
      // the forward order.
      for (int i = 0; i < current.children.Count; i++) {
        TreeNode<T> child = current.children[i];
        stack.Push(child);
      }
    }
    
    return result;
  }
  
  private static System.Collections.Generic.List<TreeNode<T>> CollectBreadthFirstForward(TreeNode<T> start) {
    System.Collections.Generic.List<TreeNode<T>> result = new System.Collections.Generic.List<TreeNode<T>>((start.children.Count + 1));
    System.Collections.Generic.Queue<TreeNode<T>> queue = new System.Collections.Generic.Queue<TreeNode<T>>();
    queue.Enqueue(start);
    while (queue.Count > 0) {
      TreeNode<T> current = queue.Dequeue();
      result.Add(current);
      for (int i = 0; i < current.children.Count; i++) {
        TreeNode<T> child = current.children[i];
        queue.Enqueue(child);
      }
    }
    
    return result;
  }
  
  private static System.Collections.Generic.List<TreeNode<T>> CollectBreadthFirstBackward(TreeNode<T> start) {
    System.Collections.Generic.List<TreeNode<T>> result = new System.Collections.Generic.List<TreeNode<T>>((start.children.Count + 1));
    System.Collections.Generic.Queue<TreeNode<T>> queue = new System.Collections.Generic.Queue<TreeNode<T>>();
    queue.Enqueue(start);
    while (queue.Count > 0) {
      TreeNode<T> current = queue.Dequeue();
      result.Add(current);
      // Children are enqueued right to left, so each level comes out in reverse sibling order
      // while the levels themselves stay top-down.
      for (int i = current.children.Count - 1; i >= 0; i--) {
        TreeNode<T> child = current.children[i];
        queue.Enqueue(child);
      }
    }
    
    return result;
  }
  
  /// <summary>
  /// Two nodes are equal only when they are the same object. Value and structure are not compared.
  /// </summary>
  public bool Equals(TreeNode<T> other) {
    return TreeNode<T>.AreSameReference(this, other);
  }
  
  public override bool Equals(object obj) {
    if (obj == null) {
      return false;
    }
    
    if ((object) this == obj) {
      return true;
    }
    
    if (obj.GetType() != this.GetType()) {
      return false;
    }
    
    return this.Equals((TreeNode<T>) obj);
  }
  
  /// <summary>
  /// Hashes by the child-list object, which is fixed per node. The same node therefore always gives
  /// the same hash, which stays consistent with reference equality.
  /// </summary>
  public override int GetHashCode() {
    if (this.children == null) {
      return 0;
    }
    
    return this.children.GetHashCode();
  }
  
  public static bool AreSameReference(TreeNode<T> left, TreeNode<T> right) {
    return (object) left == (object) right;
  }
  
  /// <summary>
  /// Reference comparison. Two nulls compare equal, and null never equals a node.
  /// </summary>
  public static bool operator ==(TreeNode<T> left, TreeNode<T> right) {
    return TreeNode<T>.AreSameReference(left, right);
  }
  
  public static bool operator !=(TreeNode<T> left, TreeNode<T> right) {
    return !TreeNode<T>.AreSameReference(left, right);
  }
}
