/// <summary>
/// A tree node with a name, level, tags, a permission set and an enabled flag, linked to a parent
/// and to children. AddChild sets the child's parent before adding it, while RemoveChild only drops
/// the child from the list and leaves its parent link. Tags and permissions are handed out as fresh
/// HashSet copies, and Clone copies the whole subtree with new sets and rewired parents. Format
/// writes the name, then each child at a deeper indent, then a closing line.
/// </summary>
internal sealed class ValueOptions
	{
		// Fields
		protected System.Collections.Generic.IList<ValueOptions> Children;
		protected int Level;
		protected System.Collections.Generic.ISet<string> Tags;
		protected ValueOptions Parent;
		protected System.Collections.Generic.ISet<CompositeOperand> Permissions;
		protected string Name;
		protected bool IsEnabled;

		// Constructors
		public ValueOptions(System.Collections.Generic.IEnumerable<ValueOptions> children, int level, System.Collections.Generic.ISet<string> tags, ValueOptions parent, System.Collections.Generic.ISet<CompositeOperand> permissions, string name, bool isEnabled)
		{
			// Children are copied into a new list, so later changes to the passed sequence do not
			// reach the node; null gives an empty list, and children passed here keep whatever
			// Parent they had.
			if (children == null)
			{
				this.Children = new System.Collections.Generic.List<ValueOptions>();
			}
			else
			{
				this.Children = new System.Collections.Generic.List<ValueOptions>(children);
			}
			this.Level = level;
			// Tags and permissions are stored as given, not copied; a null set makes the copying
			// getters, HasTag and Clone throw.
			this.Tags = tags;
			this.Parent = parent;
			this.Permissions = permissions;
			this.Name = name;
			this.IsEnabled = isEnabled;
		}

		// Methods
		public int GetLevel()
		{
			return this.Level;
		}

		public bool GetIsEnabled()
		{
			return this.IsEnabled;
		}

		public void SetIsEnabled(bool value)
		{
			this.IsEnabled = value;
		}

		public System.Collections.Generic.ISet<CompositeOperand> GetPermissions()
		{
			return new System.Collections.Generic.HashSet<CompositeOperand>(this.Permissions);
		}

		public string GetName()
		{
			return this.Name;
		}

		public bool HasChildren()
		{
			return this.Children.Count != 0;
		}

		public System.Collections.Generic.ISet<string> GetTags()
		{
			return new System.Collections.Generic.HashSet<string>(this.Tags);
		}

		public void SetTags(System.Collections.Generic.ISet<string> tags)
		{
			// Stores a copy, so later changes to the caller's set do not affect this node.
			this.Tags = new System.Collections.Generic.HashSet<string>(tags);
		}

		public ValueOptions GetParent()
		{
			return this.Parent;
		}

		public void SetParent(ValueOptions parent)
		{
			this.Parent = parent;
		}

		public void AddChild(ValueOptions child)
		{
			child.SetParent(this);
			this.Children.Add(child);
		}

		public bool HasTag(string tag)
		{
			return this.Tags.Contains(tag);
		}

		public void RemoveChild(ValueOptions child)
		{
			this.Children.Remove(child);
		}

		public override string ToString()
		{
			return this.Format(string.Empty);
		}

		/// <summary>
		/// Recurses into each child with the indent extended by a fixed string, so each level of
		/// depth adds one more step of indent.
		/// </summary>
		public string Format(string indent)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(indent);
			stringBuilder.Append(this.Name);
			stringBuilder.AppendLine(StringTable.xjd(-301207982));
			foreach (ValueOptions current in this.Children)
			{
				stringBuilder.Append(current.Format(indent + StringTable.xjd(-301354186)));
			}
			stringBuilder.Append(indent);
			stringBuilder.AppendLine(StringTable.xjd(-301353898));
			return stringBuilder.ToString();
		}

		public object CloneObject()
		{
			return this.Clone();
		}

		public ValueOptions Clone()
		{
			// The copy's Parent stays null; the caller attaches it where needed.
			ValueOptions copy = new ValueOptions(null, this.Level, new System.Collections.Generic.HashSet<string>(this.Tags), null, new System.Collections.Generic.HashSet<CompositeOperand>(this.Permissions), this.Name, this.IsEnabled);
			foreach (ValueOptions current in this.Children)
			{
				// Each child is cloned recursively, so the copy shares no node, list or set with
				// the original.
				ValueOptions childCopy = current.Clone();
				childCopy.SetParent(copy);
				copy.AddChild(childCopy);
			}
			return copy;
		}
	}
