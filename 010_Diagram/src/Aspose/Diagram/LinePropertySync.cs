/*
 * Updates a Line's properties from a source node, one property name at a time. SetLineProperty
 * maps a name through a shared table, built on first use, to one of eleven Sync methods; null
 * names and names missing from the table do nothing. Seven properties are handed whole to
 * ApplyValue. The four enumerated ones (line pattern, begin and end arrow size, compound type)
 * first pass their Ufe to ApplyFormulaError, then read an int from the source and cast it to their
 * enum. BuildLineItems registers the same eleven names, each with one MethodInvoker on this
 * instance.
 */
namespace Aspose.Diagram
{
	internal sealed class LinePropertySync : ProcessorBase
	{
		/// <summary>
		/// The line whose properties every Sync method writes into.
		/// </summary>
		private Line line;

		/// <summary>
		/// line.Node is read before the base constructor runs, so a null line throws
		/// NullReferenceException.
		/// </summary>
		public LinePropertySync(Aspose.Diagram.Line line, DisposableBase owner) : base(line.Node, owner)
		{
			this.line = line;
		}

		public void SetLineProperty(string name)
		{
			string key;
			if ((key = name) != null)
			{
				// The table is built only while the static field is null and is then shared by all
				// instances. Its indices must match the switch cases below, and its keys must
				// match those registered in BuildLineItems.
				if (LookupTables.LookupTable065 == null)
				{
					System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(11);
					table.Add(StringTable.GetString2(-231455487), 0);
					table.Add(StringTable.GetString2(-231455470), 1);
					table.Add(StringTable.GetString2(-231455262), 2);
					table.Add(StringTable.GetString2(-231455284), 3);
					table.Add(StringTable.GetString2(-231455293), 4);
					table.Add(StringTable.GetString2(-231455314), 5);
					table.Add(StringTable.GetString2(-231455297), 6);
					table.Add(StringTable.GetString2(-231455346), 7);
					table.Add(StringTable.GetString2(-231455332), 8);
					table.Add(StringTable.GetString2(-231455639), 9);
					table.Add(StringTable.GetString2(-231360522), 10);
					LookupTables.LookupTable065 = table;
				}
				int index;
				// For example, a name mapped to 4 calls SyncEndArrowSize, and one mapped to 10
				// calls SyncCompoundType.
				if (LookupTables.LookupTable065.TryGetValue(key, out index))
				{
					switch (index)
					{
					case 0:
						this.SyncLineWeight();
						break;
					case 1:
						this.SyncLineColor();
						break;
					case 2:
						this.SyncLinePattern();
						break;
					case 3:
						this.SyncRounding();
						break;
					case 4:
						this.SyncEndArrowSize();
						break;
					case 5:
						this.SyncBeginArrow();
						break;
					case 6:
						this.SyncEndArrow();
						break;
					case 7:
						this.SyncLineCap();
						break;
					case 8:
						this.SyncBeginArrowSize();
						break;
					case 9:
						this.SyncLineColorTrans();
						break;
					case 10:
						this.SyncCompoundType();
						break;
					}
				}
			}
		}

		/// <summary>
		/// Registers the eleven names that SetLineProperty dispatches on, in the same order, each
		/// with a single MethodInvoker bound to this instance.
		/// </summary>
		protected void BuildLineItems()
		{
			this.GetOptions().Register(StringTable.GetString2(-231455487), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360575)) });
			this.GetOptions().Register(StringTable.GetString2(-231455470), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360594)) });
			this.GetOptions().Register(StringTable.GetString2(-231455262), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360582)) });
			this.GetOptions().Register(StringTable.GetString2(-231455284), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360640)) });
			this.GetOptions().Register(StringTable.GetString2(-231455293), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360621)) });
			this.GetOptions().Register(StringTable.GetString2(-231455314), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360902)) });
			this.GetOptions().Register(StringTable.GetString2(-231455297), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360953)) });
			this.GetOptions().Register(StringTable.GetString2(-231455346), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360942)) });
			this.GetOptions().Register(StringTable.GetString2(-231455332), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360964)) });
			this.GetOptions().Register(StringTable.GetString2(-231455639), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231361019)) });
			this.GetOptions().Register(StringTable.GetString2(-231360522), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231360786)) });
		}

		/// <summary>
		/// Non-enumerated properties are passed as whole objects to ApplyValue, which both reads
		/// and stores the value.
		/// </summary>
		public void SyncLineWeight()
		{
			this.ApplyValue(this.line.LineWeight);
		}

		public void SyncLineColor()
		{
			this.ApplyValue(this.line.LineColor);
		}

		public void SyncLinePattern()
		{
			this.ApplyFormulaError(this.line.LinePattern.Ufe);
			// dsr receives the key and int.MinValue, and the int it returns is cast to the enum. A
			// C# enum cast accepts any int, so a number outside the named values is stored
			// unchanged.
			this.line.LinePattern.Value = (LinePatternValue)this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void SyncRounding()
		{
			this.ApplyValue(this.line.Rounding);
		}

		public void SyncEndArrowSize()
		{
			this.ApplyFormulaError(this.line.EndArrowSize.Ufe);
			// The same key is read first as a string, and a match with one specific value marks
			// the size as themed. The int read that follows still sets Value. This method only
			// ever sets IsThemed to true; it never clears it.
			if (this.GetSource().dsr(StringTable.GetString2(-231423295), string.Empty) == StringTable.GetString2(-231423256))
			{
				this.line.EndArrowSize.IsThemed = true;
			}
			this.line.EndArrowSize.Value = (ArrowSizeValue)this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void SyncBeginArrow()
		{
			this.ApplyValue(this.line.BeginArrow);
		}

		public void SyncEndArrow()
		{
			this.ApplyValue(this.line.EndArrow);
		}

		public void SyncLineCap()
		{
			this.ApplyValue(this.line.LineCap);
		}

		public void SyncBeginArrowSize()
		{
			this.ApplyFormulaError(this.line.BeginArrowSize.Ufe);
			this.line.BeginArrowSize.Value = (ArrowSizeValue)this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
		}

		public void SyncLineColorTrans()
		{
			this.ApplyValue(this.line.LineColorTrans);
		}

		public void SyncCompoundType()
		{
			this.ApplyFormulaError(this.line.CompoundType.Ufe);
			this.line.CompoundType.Value = (CompoundTypeValue)this.GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
		}
	}
}
