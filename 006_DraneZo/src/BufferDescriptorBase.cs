/*
 * Builds and reads a stream object described by three integer settings, a layout array, optional
 * vector entries and raw data bytes. The constructors validate every argument, write the settings
 * into dictionary entries and write the data as a Flate stream. Each getter returns its field when
 * set; otherwise it reads the matching entry once, caches it, and throws InvalidOperationException
 * when the entry cannot be turned into the expected kind.
 */
using System;

internal abstract class BufferDescriptorBase : FunctionBase2
{
	/// <summary>
	/// Delegates to the other constructor first, so the settings and stream are already stored
	/// before overloads is checked; a null array then throws ArgumentNullException.
	/// </summary>
	internal BufferDescriptorBase(INodeContainer container, IBufferOperations buffer, IAnnotationCollection2 annotations, INumericValue first, INumericValue second, INumericValue third, IItemList3 layout, IVector[] overloads, byte[] data, int type) : this(container, buffer, annotations, first, second, third, layout, data, type)
	{
		if (overloads == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161440));
		}
		this.overloads = overloads;
		// A single vector is stored directly and only needs dimension 1. Several vectors go into
		// an array entry, and each must also have a count of 1. An empty array takes the array
		// path and stores an empty array.
		if (this.overloads.Length == 1)
		{
			if (this.overloads[0] == null || this.overloads[0].GetDimension() != 1)
			{
				throw new ArgumentException(StringTable5.Lookup(-844164206));
			}
			this.SetEntry(StringTable5.Lookup(-845003022), (PdfObject)this.overloads[0]);
			return;
		}
		else
		{
			IItemList3 list = PdfObjectFactory.CreateArray(container);
			for (int i = 0; i < this.overloads.Length; i++)
			{
				if (this.overloads[i] == null || this.overloads[i].GetDimension() != 1 || this.overloads[i].GetCount() != 1)
				{
					throw new ArgumentException(StringTable5.Lookup(-844164206));
				}
				list.Append((PdfObject)this.overloads[i]);
			}
			this.SetEntry(StringTable5.Lookup(-845003022), (PdfObject)list);
			return;
		}
	}

	internal BufferDescriptorBase(INodeContainer container, IBufferOperations buffer, IAnnotationCollection2 annotations, INumericValue first, INumericValue second, INumericValue third, IItemList3 layout, byte[] data, int type) : base(container, buffer, annotations)
	{
		if (first == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161419));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161414));
		}
		if (third == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161521));
		}
		if (layout == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161516));
		}
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844161511));
		}
		// Each setting must come from a fixed set: first is one of 1, 2, 4, 8, 12 or 16; second
		// also allows 24 and 32; third allows only 2, 4 or 8. For example, second = 24 passes, but
		// first = 24 throws ArgumentException.
		int num = first.GetInt();
		if (num != 1 && num != 2 && num != 4 && num != 8 && num != 12 && num != 16)
		{
			throw new ArgumentException(StringTable5.Lookup(-844161948));
		}
		int num2 = second.GetInt();
		if (num2 != 1 && num2 != 2 && num2 != 4 && num2 != 8 && num2 != 12 && num2 != 16 && num2 != 24 && num2 != 32)
		{
			throw new ArgumentException(StringTable5.Lookup(-844161924));
		}
		int num3 = third.GetInt();
		if (num3 != 2 && num3 != 4 && num3 != 8)
		{
			throw new ArgumentException(StringTable5.Lookup(-844162027));
		}
		// Since nulls were rejected above, these fields are set, and the getters return them
		// without consulting the dictionary for an instance built here.
		this.secondType = second;
		this.firstType = first;
		this.thirdType = third;
		this.layout = layout;
		// The type argument is stored as a number entry without any range check.
		this.SetEntry(StringTable5.Lookup(-845037460), (PdfObject)PdfObjectFactory.CreateNumber(type));
		this.SetEntry(StringTable5.Lookup(-844162013), (PdfObject)first);
		this.SetEntry(StringTable5.Lookup(-845034253), (PdfObject)second);
		this.SetEntry(StringTable5.Lookup(-844161989), (PdfObject)third);
		this.SetEntry(StringTable5.Lookup(-845037291), (PdfObject)layout);
		// The raw bytes pass through the transform created for FilterKind.Flate, and the result is
		// written as this object's stream content with the Flate codec.
		ICodec2 codec = ArrayFactory.Create(FilterKind.Flate);
		IBlockTransform transform = CipherFactory.Create(FilterKind.Flate);
		this.GetStreamWriter().WriteStream(codec, this, new System.IO.MemoryStream(transform.Transform(data, new object[0])));
	}

	public INumericValue GetFirstType()
	{
		// On the first call the entry is converted with AsNumber and cached; later calls return
		// the cached value. The next two getters follow the same pattern.
		if (this.firstType == null)
		{
			this.firstType = this.GetEntry(StringTable5.Lookup(-844162013)).AsNumber();
			if (this.firstType == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161847));
			}
		}
		return this.firstType;
	}

	public INumericValue GetSecondType()
	{
		if (this.secondType == null)
		{
			this.secondType = this.GetEntry(StringTable5.Lookup(-845034253)).AsNumber();
			if (this.secondType == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161804));
			}
		}
		return this.secondType;
	}

	public INumericValue GetThirdType()
	{
		if (this.thirdType == null)
		{
			this.thirdType = this.GetEntry(StringTable5.Lookup(-844161989)).AsNumber();
			if (this.thirdType == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161904));
			}
		}
		return this.thirdType;
	}

	public IItemList3 GetLayout()
	{
		if (this.layout == null)
		{
			// The layout is converted with AsArray rather than AsNumber.
			this.layout = this.GetEntry(StringTable5.Lookup(-845037291)).AsArray();
			if (this.layout == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161871));
			}
		}
		return this.layout;
	}

	public IVector[] GetOverloads()
	{
		// The entry is read only when nothing is cached and the entry exists. An array entry
		// yields one vector per element, each requiring dimension 1 and count 1, while a single
		// dictionary entry needs only dimension 1, matching the constructor's rules. Any other
		// kind throws NotSupportedException.
		if (this.overloads == null && this.HasEntry(StringTable5.Lookup(-845003022)))
		{
			PdfObject entry = this.GetEntry(StringTable5.Lookup(-845003022));
			if (entry == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844161705));
			}
			if (entry.IsArray())
			{
				IItemList3 list = entry.AsArray();
				this.overloads = new IVector[list.Count()];
				for (int i = 0; i < list.Count(); i++)
				{
					this.overloads[i] = PdfObjectFactory.CreateVector(list[i].AsDictionary());
					if (this.overloads[i].GetDimension() != 1 || this.overloads[i].GetCount() != 1)
					{
						throw new InvalidOperationException(StringTable5.Lookup(-844161685));
					}
				}
			}
			else if (entry.IsDictionary())
			{
				this.overloads = new IVector[1];
				this.overloads[0] = PdfObjectFactory.CreateVector(entry.AsDictionary());
				if (this.overloads[0].GetDimension() != 1)
				{
					throw new InvalidOperationException(StringTable5.Lookup(-844161685));
				}
			}
			else
			{
				throw new NotSupportedException(StringTable5.Lookup(-844161789));
			}
		}
		else if (!this.HasEntry(StringTable5.Lookup(-845003022)))
		{
			// Without the entry, an empty array is returned; this branch runs on every call while
			// the entry is absent.
			this.overloads = new IVector[0];
		}
		return this.overloads;
	}

	private INumericValue secondType;

	private INumericValue firstType;

	private INumericValue thirdType;

	private IItemList3 layout;

	private IVector[] overloads;
}
