/// <summary>
/// A node in a tree of element definitions, with a name, child definitions, a list of
/// TextOutputState rows, flags and an optional CellAreaReader. FindRow returns the first row whose
/// Content equals a given string, and FindDefaultRow returns the first row with IsRoot set; each
/// returns null when no row matches. WriteTo prints the node as text: a start line with the name,
/// marked when a reader is attached, each row after a separator, an optional closing mark, then
/// every child in turn and an end line repeating the name.
/// </summary>
internal sealed class XmlNodeDef
	{
		// Fields
		internal XmlNodeDef Parent;
		internal System.Collections.ArrayList Children = new System.Collections.ArrayList();
		internal System.Collections.ArrayList Rows = new System.Collections.ArrayList();
		internal string Name;
		internal bool IsClosed;
		internal bool IsOptional;
		internal bool IsRepeated;
		internal CellAreaReader Reader;
		internal int Depth;

		// Methods
		internal bool HasKind()
		{
			return this.Reader != null;
		}

		internal bool IsNested()
		{
			return this.Depth > 0;
		}

		internal TextOutputState FindRow(string content)
		{
			System.Collections.IEnumerator enumerator = this.Rows.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					TextOutputState row = (TextOutputState)enumerator.Current;
					// A row whose Content is null throws here; when several rows match, the first
					// wins.
					if (row.Content.Equals(content))
					{
						return row;
					}
				}
			}
			finally
			{
				System.IDisposable disposable;
				if ((disposable = (enumerator as System.IDisposable)) != null)
				{
					disposable.Dispose();
				}
			}
			return null;
		}

		internal TextOutputState FindDefaultRow()
		{
			System.Collections.IEnumerator enumerator = this.Rows.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					TextOutputState row = (TextOutputState)enumerator.Current;
					if (row.IsRoot)
					{
						return row;
					}
				}
			}
			finally
			{
				System.IDisposable disposable;
				if ((disposable = (enumerator as System.IDisposable)) != null)
				{
					disposable.Dispose();
				}
			}
			return null;
		}

		internal void WriteTo(System.IO.TextWriter writer)
		{
			string text = this.Name;
			// A node with a reader gets an extra marker after its name on the start line.
			if (this.HasKind())
			{
				text += StringTable.xjd(-301282299);
			}
			writer.Write(StringTable.xjd(-301382652) + text);
			System.Collections.IEnumerator enumerator = this.Rows.GetEnumerator();
			while (enumerator.MoveNext())
			{
				TextOutputState row = (TextOutputState)enumerator.Current;
				writer.Write(StringTable.xjd(-301352415));
				row.WriteTo(writer);
			}
			// IsClosed adds a marker before the start line ends.
			if (this.IsClosed)
			{
				writer.Write(StringTable.xjd(-301282192));
			}
			writer.WriteLine(StringTable.xjd(-301382549));
			// Children are written depth-first between this node's start and end lines, so the
			// output nests like the tree.
			System.Collections.IEnumerator enumerator2 = this.Children.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				XmlNodeDef child = (XmlNodeDef)enumerator2.Current;
				child.WriteTo(writer);
			}
			writer.WriteLine(StringTable.xjd(-301352406) + this.Name + StringTable.xjd(-301382549));
		}

		// Constructors
		public XmlNodeDef()
		{
		}

		// Fields
		internal static object SharedState;
	}
