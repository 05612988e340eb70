using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

internal sealed class ByteBuffer3 : njf
{
    #region "Atributos"

	private byte[] same;

    private static int lengthDefault = 256;

    #endregion

    #region "Constructor de Clase"

    public ByteBuffer3()
        : base(0, int.MaxValue, true)
    {
		same = new byte[lengthDefault];
    }

    #endregion

    #region "Métodos - Públicos"

    protected override void WriteByteAt(int position, byte value)
    {
		EnsureCapacity(position + 1);
		same[position] = value;
    }

    protected override int WriteRange(int position, byte[] buffer, int offset, int length)
    {
		EnsureCapacity(position + length);
		Array.Copy(buffer, offset, same, position, length);
		return length;
    }

    protected override int __na74a45ed08ce4a3ceec511ce(int position)
    {
		return same[position];
    }

    /// <summary>
    /// Reads do not check how many bytes were written. Unwritten slots read as zero.
    /// </summary>
    protected override int __na74a45ed08ce4a3ceec511ce(int position, byte[] buffer, int offset, int length)
    {
		// Copy the requested bytes from the internal buffer into the output buffer
		Array.Copy(same, position, buffer, offset, length);
		return length;
    }

    public override void ReleaseBuffer()
    {
		same = null;
	}

    public override int WriteBufferTo(StreamWriter writer, int position, int length)
    {
        // Copy the requested bytes from the internal buffer into the output buffer
        writer.BaseStream.Write(same, position, length);

        // Always return number of written bytes
        return length;
    }

    #endregion

    #region "Métodos - Privados"

    private void EnsureCapacity(int byteCount)
    {
        // Buffer has enough room?
        if ( byteCount <= same.Length )
            return;

        // Allocate larger buffer
        byteCount = Math.Max(byteCount, same.Length*2);
        var newBuffer = new byte[byteCount];

        // Copy old buffer data then replace the old buffer
        Array.Copy(same, 0, newBuffer, 0, same.Length);
        same = newBuffer;
    }
	#endregion
}


internal sealed class BoundedReader
{
	private long area;

	private bool espiral;

	private StreamReader conejo;
	
	public BoundedReader(StreamReader same)
	{
		conejo = same;
	}
	
	public BoundedReader(StreamReader same, int parada)
		: this(same)
	{
		// The limit is an absolute stream position, not a count from the current position.
		area = parada;
		espiral = true;
	}

	/// <summary>
	/// The underlying reader is shared, so reads through either instance advance both.
	/// </summary>
	public BoundedReader(BoundedReader edad, int parada)
		: this(edad.GetReader())
	{
		area = parada;
		espiral = true;
	}

	public StreamReader GetReader()
	{
		return conejo;
	}
	
	public Int32 ReadByte()
	{	
		// Si estamos limitados y nos saltamos el limite
		if (espiral && (conejo.BaseStream.Position >= area))
			return -1;
			
		Int32 byteMancha = GetReader().BaseStream.ReadByte();

        return byteMancha;
	}
	
	/// <summary>
	/// Reads bytes from the underlying stream, not going beyond the limit when one is set.
	/// </summary>
	/// <param name="buf">Buffer to read the bytes into.</param>
	/// <param name="index">Start location to read into the buffer.</param>
	/// <param name="count">Requested number of bytes to read.</param>
	public Int32 Read(Byte[] buf, Int32 index, Int32 count)
	{
		// If we are limited and we've gone past our limit, return EOF indicator
		if (espiral && (conejo.BaseStream.Position >= area))
			return -1;

		// With the limit at 100, position 96 and count 10, at most 4 bytes are read.
		Int32 limite = espiral ? (Int32)Math.Min(count, area - conejo.BaseStream.Position) : count;
		Int32 leidos = (Int32)GetReader().BaseStream.Read(buf, index, limite);

		return leidos;
	}
	
	public Int32 ReadInto(Byte[] buf)
	{
		return Read(buf, 0, buf.Length);
	}

	public Int64 Position()
	{
		return GetReader().BaseStream.Position;
	}
	
	public Int32 ReadByteValue()
	{
		Int32 mascara16Bits = ReadByte();
		
		return mascara16Bits;
	}
	
	public Int32 ReadUInt16()
	{
		const Int32 mascara16Bits = 0xFFFF;
		
        // The first byte is the high byte, so 0x12 0x34 reads as 0x1234.
        Int32 tamannoL16 = ReadByte() << 8;

        var orden = tamannoL16 | ReadByte();
        Int32 four4Longitud = mascara16Bits & orden;

        return four4Longitud;
	}
	
	public Int32 ReadInt16()
	{
		Int32 tamannoL16 = ReadByte() << 8;
		
        var orden = tamannoL16 | ReadByte();
        // Shifting left and then arithmetically right sign-extends, so 0xFF 0xFE reads as -2.
        Int32 orden12 = (orden << 16) >> 16;

        return orden12;
	}
	
	public Int32 ReadUInt24()
	{
		Int32 mascara24Bits = 0xFFFFFF;
		
		Int32 tamanno24 = ReadByte() << 16;
        
        Int32 tamannoL24 = tamanno24 | (ReadByte() << 8);
        Int32 fourLongitud24 = tamannoL24 | ReadByte();
        Int32 four4Longitud24 = mascara24Bits & fourLongitud24;
        
        return four4Longitud24;
	}
	
	public Int64 ReadUInt32()
	{
		UInt64 tamannoA32 = uint.MaxValue;
		// The value is widened to long and masked, so 0xFFFFFFFF reads as 4294967295 rather than
		// -1.
		Int64 four4Longitud = (Int64)tamannoA32 & ReadRawInt32();
		
		return four4Longitud;
	}
	
	public Int32 ReadSafeInt32()
	{
		Int64 four4Longitud = ReadUInt32();
		
		// Verifico bits y si no esta ok, exception
        if ((four4Longitud & 0x80000000L) == 0x80000000L)
            throw new ArithmeticException(StringTable.amnu(-293183009));

        Int32 hasta31Bits = (Int32)((Int32)four4Longitud & 0x7FFFFFFFL);
        return hasta31Bits;
	}
	
	public Int32 ReadRawInt32()
	{
		Int32 d003 = ReadByte() << 24;
		Int32 d004 = d003 | (ReadByte() << 16);
		Int32 d005 = d004 | (ReadByte() << 8) | ReadByte();
		
		return d005;
	}

    public Int32 ReadInt32()
    {
        Int32 masValioso = ReadRawInt32();

        return masValioso;
    }

    public Int64 ReadInt64()
    {
        // The high 32 bits come first.
        Int64 mascaraBitsLong = ReadUInt32() << 32;
        Int64 little2long = mascaraBitsLong | ReadUInt32();

        return little2long;
	}

    public Int64 Skip(Int64 valor)
    {
		// This moves the stream directly and ignores any read limit.
		GetReader().BaseStream.Position += valor;

		return valor;
	}
}

internal sealed class RingBuffer<T> : IEnumerable<T>
{
    #region Attributos

    private T[] buffer;
    private int back;
    private int front;
    private int mask;
    private int count;

    #endregion

    #region Constructors

    public RingBuffer(int capacidad)
    {
        if (capacidad <= 0)
            throw new ArgumentOutOfRangeException(StringTable.amnu(-292120872), StringTable.amnu(-292120877));
        
        if (!sxn.etca(capacidad))
            throw new ArgumentException(StringTable.amnu(-292120807), StringTable.amnu(-292120758));

        buffer = new T[capacidad];
        // Items are stored from front downward to back+1, with indices wrapped by masking with
        // capacity - 1, so front is the oldest item and back the next free slot. With capacity 8
        // both start at 4, and after PushBack(A) A sits at 4 and back is 3.
        front = capacidad / 2;
        back = capacidad / 2;
        mask = capacidad - 1;
    }

    #endregion



    #region Properties

    internal int GetCount()
    {
        return count;
	}
	
	internal int GetCapacity()
	{
		return buffer.Length;
    }
	#endregion



    #region Métodos - Públicos

    public void PushBack(T objeto)
    {
        Grow();
        buffer[back] = objeto;
        back = (back - 1) & mask;
        count++;
    }

    public T PopFront()
    {
        if (count == 0)
            throw new InvalidOperationException(StringTable.amnu(-292120739));

        // Popping moves front down toward back, freeing the oldest slot.
        T devolver = buffer[front];
        front = (front - 1) & mask;
        count--;

        return devolver;
    }
	
	public void Insert(Int32 indice, T objeto)
	{
		// indice may equal count, which appends after the back item.
		if (indice > count)
			throw new InvalidOperationException(StringTable.amnu(-292120730));
		
		//Asegurar espacio
		Grow();
		
		Int32 index;
		Int32 indexD;
		Int32 dent;
		Int32 herencia;
		
        RingBuffer<T>.ComputeInsertPlan(
             mask, 
             count, 
             indice, 
             ref front, 
             ref back, 
             out index, 
             out indexD, 
             out dent, 
             out herencia);

        // is there any data to be copied?
        if (herencia != 0)
        	System.Array.Copy(buffer, indexD, buffer, indexD + dent, herencia);

        buffer[index] = objeto;
        count++;
	}
	#endregion

	#region Metodos - Privados

    #region Matematicas

    /// <summary>
    /// Runs only when the array is full, so back equals front. Slots 0..front stay in place, and
    /// the rest move to the top of the doubled array. With capacity 4 and front 1, items at 1,0,3,2
    /// end up at 1,0,7,6 and back becomes 5.
    /// </summary>
    private void Grow()
    {
        int tamanno = buffer.Length;
        if (count != tamanno)
            return;

        var newBuffer = new T[tamanno*2];
        int front2end = front + 1;
        if (front2end > 0)
        {
        	System.Array.Copy(buffer, 0, newBuffer, 0, front2end);
        }

        back = back + tamanno;
        int back2end = tamanno - front2end;
        if (back2end > 0)
        {
        	System.Array.Copy(buffer, front + 1, newBuffer, back + 1, back2end);
        }
        
        buffer = newBuffer;
        mask = (mask * 2) + 1;
    }
	
	/// <summary>
	/// Computes where an item goes when it is inserted at a position counted from the front,
	/// and which items have to be shifted to make room for it.
	/// </summary>
	/// <param name="mask">Masks wrapped indices.</param>
	/// <param name="count">Number of items in the buffer.</param>
	/// <param name="index">Position to insert at, counted from the front.</param>
	/// <param name="front">Index of the front item; updated when the front moves.</param>
	/// <param name="back">Index of the back slot; updated when the back moves.</param>
	/// <param name="resIndex">[OUT] Index in the array where the item is stored.</param>
	/// <param name="shiftIndex">[OUT] Index of the first item to shift.</param>
	/// <param name="shiftOffset">[OUT] Direction in which the items are shifted.</param>
	/// <param name="shiftLength">[OUT] Number of items to shift.</param>
	public static void ComputeInsertPlan(int mask, int count, int index, ref int front, ref int back,
         out int resIndex, out int shiftIndex, out int shiftOffset, out int shiftLength)
    {
        int nextFront = (front + 1) & mask;
        if (index == 0)
        {
            // Insert before the front: the front just moves forward
            front = nextFront;
            resIndex = nextFront;
            shiftIndex = 0;
            shiftOffset = 0;
            shiftLength = 0;
            return;
        }
        
        // Position p from the front lives at front - p, so inserting at count lands on the back
        // slot.
        resIndex = (front - index) & mask;
        if (index == count)
        {
            // Insert after the back: the back just moves backward
            back = (back - 1) & mask;
            shiftIndex = 0;
            shiftOffset = 0;
            shiftLength = 0;
            return;
        }
        
        // The value is the number of items between the insert point and the front, or int.MaxValue
        // when that run wraps past index 0 and cannot be moved with one Array.Copy.
        int offsetInsert = (nextFront >= resIndex) ? front - resIndex : int.MaxValue;
        // The value is the number of items between the back and the insert point, or int.MaxValue
        // when that run wraps.
        int shiftEnd = (back <= resIndex) ? resIndex - back : int.MaxValue;
		
		// The shorter side is shifted. Moving the front side up frees old resIndex+1 for the new
		// item. Moving the back side down frees resIndex itself.
		if (offsetInsert <= shiftEnd)
		{
		    // Fewer items towards the front: shift them one step forward
		    resIndex = resIndex + 1;
		    front = front + 1;
		    shiftIndex = resIndex;
		    shiftOffset = 1;
		    shiftLength = offsetInsert;
		    return;
		}
		
		// Fewer items towards the back: shift them one step backward
		shiftIndex = back + 1;
		shiftOffset = -1;
		shiftLength = shiftEnd;
		back = (back - 1) & mask;
	}

    #endregion

    public System.Collections.Generic.IEnumerator<T> GetEnumerator()
    {
        var enumerator = new RingBuffer<T>.Enumerator2(0);
        enumerator.owner = this;
        return enumerator;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    #endregion

    #region Nested  types

	private sealed class Enumerator2 : IEnumerator<T>
    {
		#region Attributos

		private int state;
        private T current;
		public RingBuffer<T> owner;
		private int index;
		private int llamado;

		#endregion
		
		#region Constructors
		
		[System.Diagnostics.DebuggerHidden]
		public Enumerator2(int this_State)
		{
		    state = this_State;
		}
		#endregion
		

        #region IDisposable - Implemented

        [DebuggerHidden]
        void IDisposable.Dispose()
        {
			state = -2;
		}
		#endregion

		#region IEnumerator - Implemented

		bool IEnumerator.MoveNext()
		{
		    // State 0 means not started, 1 means an item was yielded, -1 means running and -2
		    // means disposed. Any other state ends enumeration.
		    var temp_this_State = state;
		    RingBuffer<T> temp_this_CircularBuffer = owner;

		    switch (temp_this_State)
		    {
		        case 0:
		            {
		                state = -1;
		                // Enumeration starts at the front and walks down with the mask, in
		                // PopFront order.
		                index = temp_this_CircularBuffer.front;
		                llamado = 0;
		                break;
		            }
		        case 1:
		            {
		                state = -1;
		                index = (index - 1) & temp_this_CircularBuffer.mask;
		                llamado++;
		                break;
		            }
		        default:
		            {
		                return false;
		            }
		    }

		    // Count is reread on every step, so the number of items yielded follows the buffer's
		    // current count.
		    while (llamado < temp_this_CircularBuffer.GetCount())
		    {
		        current = temp_this_CircularBuffer.buffer[index];
		        state = 1;
		        return true;
		    }

		    return false;
		}

		T IEnumerator<T>.Current
		{
			[DebuggerHidden]
			get { return current; }
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			// Enumeration cannot be restarted, so call GetEnumerator again instead.
			throw new NotSupportedException();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get { return current; }
		}
		#endregion
	}
	#endregion
}

internal abstract class LayoutItem : zrz
{
    #region Attributos

	public nyx Context;

    public xs Content;

    public ArrayList Items;

    public string Label;

    public Int32 LeadingLength;

    public Int32 TrailingLength;
	#endregion

    #region Métodos - Publicos

	public virtual Int32 GetTotalLength()
	{
        // Total length is the content length plus the leading and trailing lengths.
        return this.Content.__n8bafb9cfdd10b609bcd9525a() + this.TrailingLength + this.LeadingLength;
	}
	
	public virtual Int32 GetAllTagsCount()
    {
        return this.Content.aijs();
    }

    public virtual void SetItems(ArrayList arr)
    {
		this.Items = arr;
    }

    public virtual void SetIndent(int count)
    {
        this.Content.__nd124c151f7e5f0cf426fa111(count);
    }
        
    public virtual void Emit(mnv buf)
    {
        if (this.Content != null)
        {
            buf.__n81133af5fd3d5f0eb0fe0ea8((mnv)this.Content);
        }
        
        if (TrailingLength != 0)
        {
            buf.__nfd9058474fbc129b779c7247(-TrailingLength);
        }

        if (LeadingLength != 0)
        {
            buf.__nfd9058474fbc129b779c7247(-LeadingLength);
		}

        __ne06f461d3ec7363cf17f43fe();
    }
	#endregion
}

internal abstract class XmlGroupNode : bqs
{
    #region Metodos abstractos

	internal abstract string[] GetChildNames();
	#endregion

    #region Atributos - Estaticos

	/// <summary>
	/// This set belongs to each instance and is keyed by node instance. Each element node
	/// becomes a child of this instance at most once across its loads. The stored value is not used.
	/// </summary>
	private ConcurrentDictionary<XmlNode, int> srcKnowDic = new ConcurrentDictionary<XmlNode, int>();
	#endregion

    #region Atributos - Privados

	private oba[] structCommands;
    #endregion


    #region Properties

	internal oba[] GetChildren()
	{
		return structCommands;
    }
	
	internal void SetChildren(oba[] md)
	{
		structCommands = md;
	}
	#endregion

    #region Métodos - Publicos

	internal override void LoadFrom(xlq env, XmlNode from)
	{
		//Lee la información del nodo
		base.LoadFrom(env, from);

		//Obtengo los nombres de los hijos conocidos
		string[] chorroMarea = GetChildNames();
		List<oba> dejarCantaria = new List<oba>();

		// Processing instructions always become entries of the children array. Element nodes
		// become children only when their name is listed in GetChildNames. The name comparison is
		// case-sensitive.
		foreach (XmlNode src in from.ChildNodes)
		{
            if (src.NodeType == XmlNodeType.ProcessingInstruction)	
            {
				oba Declaracion = uhp.feng().fenj(src.Name);
				Declaracion.LoadFrom(env, src);

				dejarCantaria.Add(Declaracion);
			}
			else if (!srcKnowDic.ContainsKey(src))
			{
				//Indicador para verificar si es conocido el XNode actual
				bool aciada = false;

				//Búsqueda
                foreach (string tag in chorroMarea)
                {
                    if (tag == src.Name)
					{
						aciada = true;
						break;
					}
                }

				if (aciada)
                {
                    //Creo el elemento y lo hago hijo
                    bqs ssharp = uhp.feng().fenh(src.Name, GetDefaultKind());
                    ssharp.drpe(this);

                    bqs organistrum = ssharp.__neaa9493f2d3c91a577e3590e();
                    organistrum.drpe(this);

                    //Lo agrego a la lista
                    AddChild(src.Name, organistrum);

                    //Indico como se conoce a este XML actual
                    srcKnowDic[src] = 0;

                    //Parseo
                    organistrum.LoadFrom(env, src);
                }
			}
		}

		//Guardo la información del nodo
		this.SetChildren(dejarCantaria.ToArray());
	}

    protected virtual yuf GetDefaultKind()
    {
        return (yuf)1;
    }

    internal override void ResolveReferences(bqs otherElement)
    {
        base.ResolveReferences(otherElement);
        
        // This merges by name. A child with a matching local child is resolved into it
        // recursively. Otherwise it is passed to akic.
        foreach (bqs PINTURA in otherElement.drpf().akia())
        {
            //Obtengo el elemento con el mismo nombre
		    bqs lpg2_LP = drpf().akig(PINTURA.__n83aebd7539be100038b3b100()) as bqs;
		
		    if (lpg2_LP != null)
		    {
		      	lpg2_LP.ResolveReferences(PINTURA);
		      	continue;
		    }

		    drpf().akic(PINTURA);
        }
    }

    internal bqs FindChild(string name)
    {
        return (bqs)drpf().akig(name);
	}

	public void AddChild(string name, bqs child)
	{
		child.drpe(this);
		drpf().akic(child);
	}

	internal zre FindPrimaryEntry()
	{
		mtc grupo = drpf().akig(mtc.dlxk()) as mtc;
		if (grupo == null)
			return null;

		// Names are tried in this order and the first present entry wins. Reordering changes which
		// entry is returned.
		foreach (string nombre in new string[] { usi.fgly(), pqc.ebgl(), sby.epih(), ktl.cxiy(), fai.bqsg(), rbe.ejcw(), kum.cxnh(), aanv.gpri(), cew.aukt(), krp.cxbl(), cue.ayik() })
		{
			zre entrada = grupo.drpf().akig(nombre) as zre;
			if (entrada != null)
				return entrada;
		}

		return null;
	}
	
    internal override System.Drawing.SizeF MeasureSize(System.Drawing.SizeF clrPriority)
    {
		// The result is the componentwise maximum of the incoming size and every child's size.
		// Each child is measured against the running maximum, so earlier children affect later
		// ones.
		System.Drawing.SizeF soporte = clrPriority;
		
        // Iteramos todos los elementos
        foreach (woh child in drpf().akia())
        {
            System.Drawing.SizeF medida = ((bqs)child).MeasureSize(soporte);

            if (medida.Width > soporte.Width || medida.Height > soporte.Height)
            {
                soporte = new System.Drawing.SizeF(
                    System.Math.Max(medida.Width, soporte.Width), 
                    System.Math.Max(medida.Height, soporte.Height));
            }
        }
        
        return soporte;
    }
    
    #endregion
}
