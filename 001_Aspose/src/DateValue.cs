/// <summary>
/// An error-valued CellAccumulator: the constructor shifts the error's agsp() code left three
/// places into the base state, and GetCmaLevel and GetValue read it back from bits 3 to 5 of
/// tagValue; for example, 2 is passed as 16, and (16 &amp; 56) &gt;&gt; 3 gives 2 again.
/// Comparisons subtract the stored error's agso() from the other value's and hand the difference to
/// Accepts.
/// </summary>
internal sealed class DateValue : CellAccumulator
	{
		// Constructors
		internal DateValue(byte tag, ErrorValue error)
			: base(tag, error.agsp() << 3)
		{
		}

		/// <summary>
		/// WithTag uses this to build an accumulator from this one under a different tag.
		/// </summary>
		protected DateValue(byte tag, DateValue source)
			: base(tag, source)
		{
		}

		// Methods
		internal override CellAccumulator WithTag(byte tag)
		{
			return new DateValue(tag, this);
		}

		internal ErrorValue GetCmaLevel()
		{
			return ErrorValue.agsm((this.tagValue & 56) >> 3);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override ValueKind4 GetEncoding()
		{
			return ValueKind4.Error;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override FormulaValue2 GetValue()
		{
			return ErrorValue.agsm((this.tagValue & 56) >> 3);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override FormulaValue2 GetValueOrNull()
		{
			// When IsOpen is false the null marker is returned in place of the error.
			if (!this.IsOpen())
			{
				return NullTypeMarker.NullRef;
			}
			return this.GetValue();
		}

		public override bool TryMatch(ValueKind5 kind, object value)
		{
			if (kind == ValueKind5.Error)
			{
				// For the error kind, value must be a boxed byte; the unboxing cast throws for any
				// other boxed type.
				return this.Accepts((byte)value - this.GetCmaLevel().agso());
			}
			return this.IsOpen();
		}

		public override bool IsEqualTo(FormulaValue2 value)
		{
			// When nqn() is false, the result depends only on whether the accumulator is open.
			if (value.nqn())
			{
				return this.Accepts(((ErrorValue)value).agso() - this.GetCmaLevel().agso());
			}
			return this.IsOpen();
		}

		public override bool IsBetter(FormulaValue2 value)
		{
			return this.Accepts(((ErrorValue)value).agso() - this.GetCmaLevel().agso());
		}

		/// <summary>
		/// Positive when the given error's agso() is higher than the stored one's, zero when they
		/// are equal.
		/// </summary>
		public override int Compare(FormulaValue2 value)
		{
			return ((ErrorValue)value).agso() - this.GetCmaLevel().agso();
		}

		public override int CompareValues(FormulaValue2 left, FormulaValue2 right)
		{
			return ((ErrorValue)left).agso() - ((ErrorValue)right).agso();
		}
	}
