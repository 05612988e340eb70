/*
 * Builds the script-visible prototype for non-shared byte buffers. RegisterMembers fills it with
 * four read-only accessors, a constructor link, four methods and a string-tag symbol. Every
 * handler first casts the receiver to TypedArrayObject and raises a type error if the cast fails
 * or the buffer is shared. Slice builds its result through the species constructor and checks that
 * result before copying. Transfer and TransferToFixedLength share CopyAndDetach, which copies into
 * a freshly allocated buffer and then detaches the source.
 */
#pragma warning disable 1591
internal sealed partial class ByteBufferPrototype : BaseSetFunction
{
    /// <summary>
    /// The library becomes the owner, and the constructor value is kept for the constructor
    /// property that RegisterMembers adds.
    /// </summary>
    internal ByteBufferPrototype(Context var_connection, NullableUintSource var_constructor, FunctionLibrary2 var_library) : base(var_connection, var_connection.GetAgent()) { owner = var_library; bufferConstructor = var_constructor; }
    protected override void RegisterMembers()
    {
      BindingTable properties = new BindingTable(4, false);

      // Each accessor is a descriptor that pairs a zero-argument native getter with Undefined in
      // the second slot, so script can read the property but has no setter to call.
      properties[(PropertyKey)StringTable.Get(619374385)] = new PropertyDescriptor((Value)new NativeFunction(Globals, StringTable.Get(620529775), (thisObj, args) => GetByteLength(thisObj, args), 0, BindingMode.Configurable), (Value)Value.Undefined, BindingMode.Configurable);
      // The constructor property points back at the constructor handed to this object and is
      // non-enumerable.
      properties[(PropertyKey)FilterKey.Constructor] = new CellValue((Value)bufferConstructor, BindingMode.NonEnumerable);
      properties[(PropertyKey)StringTable.Get(620529780)] = new PropertyDescriptor((Value)new NativeFunction(Globals, StringTable.Get(620529731), (thisObj, args) => GetDetached(thisObj, args), 0, BindingMode.Configurable), (Value)Value.Undefined, BindingMode.Configurable);
      properties[(PropertyKey)StringTable.Get(620531077)] = new PropertyDescriptor((Value)new NativeFunction(Globals, StringTable.Get(620529750), (thisObj, args) => GetMaxByteLength(thisObj, args), 0, BindingMode.Configurable), (Value)Value.Undefined, BindingMode.Configurable);
      properties[(PropertyKey)StringTable.Get(620529726)] = new PropertyDescriptor((Value)new NativeFunction(Globals, StringTable.Get(620529678), (thisObj, args) => GetResizable(thisObj, args), 0, BindingMode.Configurable), (Value)Value.Undefined, BindingMode.Configurable);
      // The methods are stored as non-enumerable data cells. The integer after each lambda is the
      // function's declared length: 1 here, 2 for slice and 0 for both transfer methods.
      properties[(PropertyKey)StringTable.Get(619375819)] = new CellValue((Value)new NativeFunction(Globals, StringTable.Get(619375819), (thisObj, args) => Resize(thisObj, args), 1, BindingMode.Configurable), BindingMode.NonEnumerable);
      properties[(PropertyKey)StringTable.Get(619373797)] = new CellValue((Value)new NativeFunction(Globals, StringTable.Get(619373797), (thisObj, args) => Slice(thisObj, args), 2, BindingMode.Configurable), BindingMode.NonEnumerable);
      properties[(PropertyKey)StringTable.Get(620529682)] = new CellValue((Value)new NativeFunction(Globals, StringTable.Get(620529682), (thisObj, args) => Transfer(thisObj, args), 0, BindingMode.Configurable), BindingMode.NonEnumerable);
      properties[(PropertyKey)StringTable.Get(620530145)] = new CellValue((Value)new NativeFunction(Globals, StringTable.Get(620530145), (thisObj, args) => TransferToFixedLength(thisObj, args), 0, BindingMode.Configurable), BindingMode.NonEnumerable);

      SetProperties(properties);

      AttributeList symbols = new AttributeList(1);
      // Only one symbol is registered: a configurable string tag.
      symbols[AttributeKeys.ToStringTag] = new CellValue((Value)StringTable.Get(619364708), BindingMode.Configurable);
      SetSymbols(symbols);
    }
    private Value GetDetached(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      // A null receiver still reaches the message safely, because thisObj?.ToString() yields null
      // there.
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620530125) + thisObj?.ToString()); }
      return (Value)buffer.IsDetached();
    }
    private Value GetMaxByteLength(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620530074) + thisObj?.ToString()); }
      // A detached buffer reports zero, whatever maximum it stored.
      if (buffer.IsDetached()) return ValueFactory.Zero;
      // A fixed-length buffer reports its current byte length as its maximum. A resizable one
      // reports MaxByteLength, or 0 when that has no value.
      int length = buffer.IsFixedLength() ? buffer.GetByteLength() : buffer.MaxByteLength.GetValueOrDefault();
      return (Value)(long)length;
    }
    private Value GetResizable(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620529964) + thisObj?.ToString()); }
      // The resizable flag is just the negation of the fixed-length flag.
      return (Value)!buffer.IsFixedLength();
    }
    private Value Resize(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620525306) + thisObj?.ToString()); }
      // The argument is converted before the detachment check, so that check sees the buffer's
      // state after the conversion.
      var value = NumberMath.ToIndex(Agent, ArgumentHelper.At(args, 0)); buffer.AssertNotDetached(); buffer.Resize(value); return Value.Undefined;
    }
    private Value GetByteLength(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620525237) + thisObj?.ToString()); }
      // The byte length reads as zero once the buffer is detached.
      return buffer.IsDetached() ? ValueFactory.Zero : ValueFactory.FromNumber(buffer.GetByteLength());
    }
    private Value Slice(Value thisObj, Value[] args)
    {
      var buffer = thisObj as TypedArrayObject;
      if (buffer == null || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620525124) + thisObj?.ToString()); }
      buffer.AssertNotDetached();
      var start = ArgumentHelper.At(args, 0);
      var end = ArgumentHelper.At(args, 1);
      var length = buffer.GetByteLength();
      // A missing start converts to an integer like any other value. A missing end means the full
      // current length.
      var relativeStart = NumberMath.ToIntegerOrInfinity(start);
      var relativeEnd = Comparer.IsUndefined(end) ? (double)length : NumberMath.ToIntegerOrInfinity(end);
      // Relative positions are clamped into [0, length]. With length 10: start -3 gives 7, start
      // 20 gives 10, and -Infinity gives 0. +Infinity is clamped to length by Min.
      int first = relativeStart == double.NegativeInfinity ? 0 : (relativeStart < 0.0 ? (int)System.Math.Max((double)length + relativeStart, 0.0) : (int)System.Math.Min(relativeStart, (double)length));
      int final = relativeEnd == double.NegativeInfinity ? 0 : (relativeEnd < 0.0 ? (int)System.Math.Max((double)length + relativeEnd, 0.0) : (int)System.Math.Min(relativeEnd, (double)length));
      // An end before the start gives an empty result. For example, start 8 with end 2 gives 0,
      // not -6.
      var newLength = System.Math.Max(final - first, 0);
      // The result is constructed through the receiver's species constructor, which falls back to
      // the intrinsic buffer constructor, with newLength as the only argument. Anything that is
      // not a TypedArrayObject becomes null.
      var result = ObjectInstance.Construct(ObjectInstance.SpeciesConstructor(buffer, Agent.GetIntrinsics().GetArrayBufferConstructor()), new Value[] { ValueFactory.FromNumber(newLength) }, null) as TypedArrayObject;
      // The constructed result must be a non-shared, non-detached buffer that is distinct from the
      // source and holds at least newLength bytes. The source must also still be attached after
      // that constructor ran.
      if (result == null) { Logger3.ThrowTypeError(Agent, null); }
      if (result.IsShared()) { Logger3.ThrowTypeError(Agent, null); }
      if (result.IsDetached()) { Logger3.ThrowTypeError(Agent, null); }
      if (object.ReferenceEquals(result, buffer)) { Logger3.ThrowTypeError(Agent, null); }
      if (result.GetByteLength() < newLength) { Logger3.ThrowTypeError(Agent, null); }
      if (buffer.IsDetached()) { Logger3.ThrowTypeError(Agent, null); }
      // The length is read again because running the constructor may have resized the source. For
      // example, with length 10, first 7 and newLength 3, if the source shrank to 8 only 1 byte is
      // copied, and none are copied once first is at or past the end.
      var currentLength = buffer.GetByteLength();
      if (first < currentLength) { System.Array.Copy(buffer.GetData(), first, result.GetData(), 0, System.Math.Min(newLength, currentLength - first)); }
      return result;
    }
    private Value Transfer(Value thisObj, Value[] args) { return CopyAndDetach(thisObj, ArgumentHelper.At(args, 0), TransferMode.PreserveResizability); }
    private Value TransferToFixedLength(Value thisObj, Value[] args) { return CopyAndDetach(thisObj, ArgumentHelper.At(args, 0), TransferMode.FixedLength); }
    /// <summary>
    /// The requested length is converted before the detachment and key checks, and the copy is made
    /// before the source is detached.
    /// </summary>
    private Value CopyAndDetach(Value thisObj, Value newLength, TransferMode mode)
    {
      var buffer = thisObj as TypedArrayObject;
      if (!(thisObj is TypedArrayObject) || buffer.IsShared()) { Logger3.ThrowTypeError(Agent, StringTable.Get(620525086) + thisObj?.ToString()); return Value.Undefined; }
      // With no length argument the copy keeps the current byte length; otherwise the argument
      // must convert to a valid index.
      var byteLength = Comparer.IsUndefined(newLength) ? (uint)buffer.GetByteLength() : NumberMath.ToIndex(Agent, newLength);
      buffer.AssertNotDetached();
      System.Nullable<uint> maxByteLength = null;
      // A maximum is carried over only in PreserveResizability mode and only when the source has
      // one. In every other case null is passed as the maximum.
      if (mode == TransferMode.PreserveResizability && buffer.MaxByteLength.HasValue) { maxByteLength = (uint)buffer.MaxByteLength.Value; }
      // A buffer whose DetachKey is not undefined cannot be transferred and raises a type error.
      if (!Comparer.IsUndefined(buffer.DetachKey)) { Logger3.ThrowTypeError(Agent, null); }
      // Allocation always goes through the intrinsic buffer constructor, not the species
      // constructor.
      var result = Globals.GetAgent().GetIntrinsics().GetArrayBufferConstructor().AllocateArrayBuffer(Globals.GetAgent().GetIntrinsics().GetArrayBufferConstructor(), byteLength, maxByteLength);
      // The copy covers the smaller of the two lengths. For a 10-byte source, a new length of 4
      // copies 4 bytes, and a new length of 16 copies 10 bytes while the remaining 6 keep whatever
      // the allocation gave them.
      var length = System.Math.Min((long)byteLength, (long)buffer.GetByteLength());
      System.Array.Copy(buffer.GetData(), 0L, result.GetData(), 0L, length);
      // Detaching with a null key happens only after the bytes have been copied into the result.
      buffer.Detach(null);
      return result;
    }
}
