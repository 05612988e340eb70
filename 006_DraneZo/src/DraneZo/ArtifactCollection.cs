/*
 * Finds the artifact marked-content sections in a page's content stream and keeps them as a cached
 * list of Artifact objects, indexed from 1. UpdateArtifacts walks the page operators while
 * tracking the transformation matrix, the current font and the marked-content depth, and it
 * recurses into XForms. CreateArtifact then picks an Artifact subclass for each section from its
 * properties. Deleting finds where the section starts in the page contents, removes its operators
 * while putting back font and graphics-state operators, and rebuilds the list; Update is a delete
 * followed by an add. Each page change here ends with a rebuild, except adding an artifact that
 * has no other owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo
{
	/// <summary>
	/// Represents an collection of PDF artifacts on the page.
	/// </summary>
	public class ArtifactCollection : ICollection<Artifact>
	{
		/// <summary>
		/// Cached artifacts in content-stream order; UpdateArtifacts replaces the whole list, so
		/// earlier references to the list become stale.
		/// </summary>
		private List<Artifact> artifacts;
		private readonly object syncLock = new object();
		private Page page;

		/// <summary>
		/// The list is built here, so Count and the indexer are valid as soon as the collection
		/// exists.
		/// </summary>
		internal ArtifactCollection(Page page)
		{
			Document.fsls();
			try
			{
				this.page = page;

				UpdateArtifacts();
			}
			finally
			{
				Document.fslt();
			}
		}

		public bool IsSynchronized => false;

		public int Count => artifacts.Count;

		public object SyncRoot => syncLock;

		public void CopyTo(Artifact[] dest, int index)
		{
			// Writes every cached artifact from index onward; SetValue throws if the array is too
			// short.
			foreach (Artifact item in artifacts)
				dest.SetValue(item, index++);
		}

		/// <summary>
		/// True when the operator's first operand names an artifact tag; dictionary receives the
		/// second operand's properties when present and otherwise stays null.
		/// </summary>
		private bool IsArtifactMarker(Operator e, out PdfDictionary dictionary)
		{
			bool isArtifact = false;
			dictionary = null;

			if (e.__n48d0c0f6f94edb154a71e35e().Count > 0)
			{
				IPdfValue artifactType = e.__n48d0c0f6f94edb154a71e35e()[0].__n9eef85fa4a3690657110e47c() as IPdfValue;
				if (artifactType.__nff6f9ca1dd087663197591ee() != null)
				{
					if (artifactType.__nff6f9ca1dd087663197591ee().ToString() == StringTable.xlq(-320260700))
					{
						// get properties
						if (e.__n48d0c0f6f94edb154a71e35e().Count > 1 && e.__n48d0c0f6f94edb154a71e35e()[1] != null)
						{
							dictionary = (e.__n48d0c0f6f94edb154a71e35e()[1].__n9eef85fa4a3690657110e47c() as IPdfValue).__n3528b50e1bc61be996ff9dc5();
						}

						// Artifact detected!
						isArtifact = true;
					}
				}
			}

			return isArtifact;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new ArtifactEnumerator(this);
		}

		public IEnumerator<Artifact> GetEnumerator()
		{
			return new ArtifactEnumerator(this);
		}

		/// <summary>
		/// Reads the Type entry of the properties, when there is one, and matches it against four
		/// subtype names; when none matches, or there is no dictionary, a plain Artifact is
		/// returned.
		/// </summary>
		private Artifact CreateArtifact(Artifact.ArtifactContext context, List<Operator> operators, PdfDictionary dictionary)
		{
			string artifactType = string.Empty;
			if (dictionary != null)
			{
				if (dictionary.__n7a209ea4a09b862a89c98d92("Type"))
				if (dictionary["Type"].__nff6f9ca1dd087663197591ee() != null)
					artifactType = dictionary["Type"].__nff6f9ca1dd087663197591ee().ToString();
			}

			if (artifactType == StringTable.xlq(-320257136))
			{
				return new WatermarkArtifact(this, context, operators, dictionary);
			}

			if (artifactType == StringTable.xlq(-319901849))
			{
				return new BackgroundArtifact(this, context, operators, dictionary);
			}

			if (artifactType == StringTable.xlq(-319918427))
			{
				return new HeaderArtifact(this, context, operators, dictionary);
			}

			if (artifactType == StringTable.xlq(-319918424))
			{
				return new FooterArtifact(this, context, operators, dictionary);
			}

			return new Artifact(this, context, operators, dictionary);
		}

		private void CollectArtifacts(Matrix ctm, OperatorCollection operators, DraneZo.Resources resources, List<Artifact> artifacts)
		{
			CollectArtifacts(ctm, operators, resources, artifacts, new HashSet<XForm>());
		}

		/// <summary>
		/// openForms holds the XForms currently being walked, so a form that invokes itself again
		/// is skipped instead of recursing forever; it is removed in finally, so the same form used
		/// twice in sequence is walked both times.
		/// </summary>
		private void CollectArtifacts(Matrix ctm, OperatorCollection operators, DraneZo.Resources resources, List<Artifact> artifacts, HashSet<XForm> openForms)
		{
			List<Operator> context = null;
			bool inMarkedArtifact = false;
			int marked = 0;
			Stack<Matrix> matrixStack = new Stack<Matrix>();
			Matrix artifactCtm = new Matrix();
			PdfDictionary artifactProp = null;
			string fontName = string.Empty;

			foreach (Operator item in operators)
			{
				// handle graphics state related operators
				if (item is DraneZo.Operators.GSave)
					matrixStack.Push(ctm);

				// select font
				if (item is DraneZo.Operators.SelectFont)
				{
					// The font in effect when the artifact's closing EMC is reached goes into its
					// context; GRestore does not restore this name.
					fontName = (item as DraneZo.Operators.SelectFont).Name;
				}
				// restore graphics state
				if (item is DraneZo.Operators.GRestore)
				{
					if (matrixStack.Count > 0)
						ctm = matrixStack.Pop();
				}
				// bdc/bmc operator processing (start of marked content)
				if (item is DraneZo.Operators.BDC || item is DraneZo.Operators.BMC)
				{
					// Only an outermost section (depth 0) can start an artifact, so tagged
					// sections nested inside it become part of its operators. Example:
					// BDC(artifact), BMC, EMC, EMC gives depths 1, 2, 1, 0, and all four operators
					// end up in one context.
					if (marked == 0 && IsArtifactMarker(item, out artifactProp))
					{
						artifactCtm = ctm;
						inMarkedArtifact = true;
						context = new List<Operator>();
						context.Add(item);
					}
					marked++;
				}

				// emc operator processing (end of marked content)
				if (item is DraneZo.Operators.EMC)
				{
					// The artifact is emitted only when the depth returns to 0, and its closing
					// EMC is added here because the append step below skips depth 0.
					marked--;
					if (marked == 0)
					{
						// add operator to artifact context
						if (inMarkedArtifact)
						{
							context.Add(item);
							artifacts.Add(CreateArtifact(new Artifact.ArtifactContext(resources, artifactCtm, fontName), context, artifactProp));
						}

						context = null;
						inMarkedArtifact = false;
					}
				}

				// cm
				if (item is DraneZo.Operators.ConcatenateMatrix)
				{
					// change ctm matrix
					ctm = (item as DraneZo.Operators.ConcatenateMatrix).Matrix.Multiply(ctm);
				}

				// Forms are searched only outside marked content, using the matrix in effect at
				// the Do operator and the form's own resources.
				if (item is DraneZo.Operators.Do && marked == 0)
				{
					string formName = (item as DraneZo.Operators.Do).Name;
					XForm form;
					if (resources.Forms.fxoy(formName))
					{
						form = resources.Forms[formName];
						if (form != null && openForms.Add(form))
						{
							try
							{
								CollectArtifacts(ctm, form.Contents, form.Resources, artifacts, openForms);
							}
							finally
							{
								openForms.Remove(form);
							}
						}
					}
				}

				// if inside a marked content, append operator to list
				if (marked > 0 && inMarkedArtifact)
				{
					// The opening BDC/BMC was already added when the artifact started, so only
					// nested openers (depth above 1) are appended.
					if (!(item is DraneZo.Operators.BDC || item is DraneZo.Operators.BMC) || marked > 1)
					{
						context.Add(item);
					}
				}
			}
		}
		/// <summary> 
		/// Updates collection of artifacts. Processes operators from content stream one by one.
		/// </summary> 
		private void UpdateArtifacts()
		{
			artifacts = new List<Artifact>();
			// Starts from the page rotation matrix so that artifact matrices include the page
			// rotation.
			CollectArtifacts(page.RotationMatrix, page.Contents, page.Resources, artifacts);
		}

		public Artifact this[int index]
		{
			get
			{
				// Valid indices are 1 to Count; for example, with Count 3, index 0 or 4 throws.
				if (index <= 0 || index > Count)
					throw new IndexOutOfRangeException($"Index of artifact. Value range from 1 to { Count }");

				Document.fslr(page.fvnd, index);
				return artifacts[index - 1];
			}
		}

		public void Add(Artifact artifact)
		{
			Document.fsls();
			try
			{
				// if artifact already belongs to some other collection, add a copy of it
				if (artifact.frza != null && artifact.frza != this)
				{
					// An artifact owned by another collection is not moved; a copy is attached to
					// this page, and the list is then rebuilt from the page contents.
					Artifact artifactCopy = artifact.__n91e4575d1a561f52348e79ce();
					artifacts.Add(artifactCopy);
					artifactCopy.fsah(this);
					artifactCopy.fsaj(GetPage().Resources);
					artifactCopy.__n95ac0b5ba73ede09b76ad2d6(page.Contents);
					UpdateArtifacts();
					return;
				}

				// This path keeps the artifact object itself in the list and does not rebuild it.
				artifacts.Add(artifact);
				artifact.fsah(this);
				artifact.fsaj(GetPage().Resources);
				artifact.__n95ac0b5ba73ede09b76ad2d6(page.Contents);
			}
			finally
			{
				Document.fslt();
			}
		}

		public List<Artifact> FindByValue(string name, string expectedValue)
		{
			List<Artifact> result = new List<Artifact>();

			// Iterates through the 1-based enumerator and returns a new list, which is empty when
			// nothing matches.
			foreach (Artifact item in this)
			{
				if (expectedValue == item.GetValue(name))
				{
					result.Add(item);
				}
			}

			return result;
		}

		internal Page GetPage()
		{
			return page;
		}

		public bool IsReadOnly => false;

		private int FindMarkedContentIndex(string fontName)
		{
			// Page contents are indexed from 1 to Count inclusive.
			for (int i = 1; i <= GetPage().Contents.Count; i++)
			{
				Operator item = GetPage().Contents[i];
				if (item is DraneZo.Operators.BDC)
				{
					PdfDictionary dict;
					// Matches the first artifact BDC whose properties hold an Artifact.frzv entry
					// equal to the given name, and returns -1 if there is none.
					if (IsArtifactMarker(item, out dict) && dict.__n7a209ea4a09b862a89c98d92(Artifact.frzv) &&
						dict[Artifact.frzv].__n3e4720b808afe0dccc5c3320().__n7902e1504cb0f43bf0ea5045() == fontName)
					{
						return i;
					}
				}
			}

			return -1;
		}

		private void DeleteMarkedContent(int index)
		{
			// Does nothing unless index points at a BDC or BMC opener.
			if (GetPage().Contents[index] is DraneZo.Operators.BDC || GetPage().Contents[index] is DraneZo.Operators.BMC)
			{
				int markCount = 0; // total depth of nested marked sections
				Operator op;

				List<Operator> service = new List<Operator>();
				List<Operator> resources = new List<Operator>();

				for (int i = index; i <= GetPage().Contents.Count; i++)
				{
					op = GetPage().Contents[i];

					// all commands are deleted
					service.Add(op);

					// select font operator is copied to operators to be inserted
					if (op is DraneZo.Operators.SelectFont)
						resources.Add(op);

					// Font and graphics-state save/restore operators are put back after deletion,
					// so content after the section keeps the same font selection and balanced
					// save/restore pairs.
					if (op is DraneZo.Operators.GSave || op is DraneZo.Operators.GRestore)
						resources.Add(op);

					if (op is DraneZo.Operators.BDC || op is DraneZo.Operators.BMC)
						markCount++;

					if (op is DraneZo.Operators.EMC)
						markCount--;

					// exit loop when current mark section is processed completely
					if (markCount == 0) break;

				}

				// delete all operators associated to marked region
				GetPage().Contents.Delete(service);

				// insert resource related operators
				int position = index;
				// The kept operators are inserted where the deleted block began; the index refresh
				// runs only when something was inserted.
				if (resources.Count > 0)
				{
					GetPage().Contents.fvdy().InsertRange(position - 1, resources);
					position = position + resources.Count; // move cursor forward inserted length
				}

				// recalc indices
				if (position != index)
					GetPage().Contents.__n04ebc3ea4e197c9b4ab86c5c();
			}
		}

		private bool OperatorsEqual(Operator op1, Operator op2)
		{
			if (op1 == null || op2 == null) return false;
			// Two operators are equal when their text forms match, so distinct objects with
			// identical operands compare equal.
			return op1.ToString() == op2.ToString();
		}

		private int FindOperatorSequence(List<Operator> ops)
		{
			// Tries every start position where ops still fits and returns the first 1-based match,
			// or -1.
			for (int i = 1; i <= GetPage().Contents.Count - ops.Count + 1; i++)
			{
				bool found = true;

				for (int k = 0; k < ops.Count; k++)
				{
					bool compare = OperatorsEqual(GetPage().Contents[i + k], ops[k]);
					if (!compare)
					{
						found = false;
						break;
					}
				}
				if (found)
					return i;
			}

			return -1;
		}

		private int GetArtifactIndex(Artifact artifact)
		{
			int index = -1;

			// The cached index of the first operator is trusted only when the page operator at
			// that index is the same object; otherwise it falls back to a name search or a
			// sequence search.
			index = artifact.Contents[0].Index;
			// verify that Artifact contains correct index 
			if (index == -1 || GetPage().Contents[index] != artifact.Contents[0])
			{
				// try to find original marked content index
				// artifact context may be null. in this case compare artifact marked content with operators of the page

				if (artifact.fsaa() != null)
					index = FindMarkedContentIndex(artifact.fsaa());
				else
					index = FindOperatorSequence(artifact.Contents);
			}

			if (index == -1)
				throw new ArgumentException("This artifact is not found at current page.");

			return index;
		}

		/// <summary>
		/// Removes artifact from the collection.
		/// </summary>
		/// <param name="artifact">Artifact to delete.</param>
		public void Delete(Artifact artifact)
		{
			// Throws ArgumentException when the artifact cannot be located; the list is rebuilt
			// only after the operators are removed.
			int index = GetArtifactIndex(artifact);

			DeleteMarkedContent(index);
			UpdateArtifacts();
		}

		public void Update(Artifact artifact)
		{
			Delete(artifact);
			Add(artifact);
		}

		/// <summary>
		/// Removes artifact at the specified index from the collection.
		/// </summary>
		/// <param name="index">index of artifact in the collection. start index = 1</param>
		public void Delete(int index)
		{
			if (index < 1 || index > Count)
				throw new ArgumentException($"Index of artifact. Value range from 1 to { Count }");

			// The page contents change and the cached list is rebuilt, so Count no longer
			// includes the deleted artifact.
			Delete(this[index]);
		}

		void ICollection<Artifact>.Clear()
		{
			throw new NotSupportedException();
		}

		bool ICollection<Artifact>.Contains(Artifact a)
		{
			return artifacts.Contains(a);
		}

		bool ICollection<Artifact>.Remove(Artifact a)
		{
			// Membership is checked against the cached list, so an artifact that is not in it
			// returns false without touching the page.
			if (artifacts.Contains(a))
			{
				Delete(a);
				return true;
			}

			return false;
		}

		# region Artifacts Enumerator
		private sealed class ArtifactEnumerator : IEnumerator<Artifact>
		{
			private int position;
			private readonly ArtifactCollection collection;

			internal ArtifactEnumerator(ArtifactCollection col)
			{
				position = -1;
				collection = col;
			}

			/// <summary>
			/// Maps the 0-based position to the 1-based indexer. With Count 2, successive MoveNext
			/// calls give positions 0, 1, 2, yielding this[1] and this[2], and then false.
			/// </summary>
			object IEnumerator.Current => collection[position + 1];

			public Artifact Current => collection[position + 1];

			public bool MoveNext()
			{
				int currentIndex = position + 1;
				position = currentIndex;
				// Count is read live, so changing the collection during enumeration changes where
				// it stops.
				return currentIndex < collection.Count;
			}

			public void Reset()
			{
				position = -1;
			}

			public void Dispose()
			{ /* NOP */ }
		}
		# endregion
	}
}
