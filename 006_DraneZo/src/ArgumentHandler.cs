using System;
using System.Runtime.Serialization;

/// <summary>
/// Class ArgumentHandler.
/// </summary>
[Serializable]
internal abstract class ArgumentHandler : CloneableBase, ISerializable
{
    /// <summary>
    /// The arguments types
    /// </summary>
    protected internal Type[] allowedTypes = new Type[0];

    /// <summary>
    /// Initializes a new instance of the <see cref="ArgumentHandler"/> class.
    /// </summary>
    public ArgumentHandler() : base(StringDecoder2.GetString(1580388602), false) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="ArgumentHandler"/> class.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data.</param>
    /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about
    /// the source or destination.</param>
    public ArgumentHandler(SerializationInfo info, StreamingContext context) : base(StringDecoder2.GetString(1580388602), false) { }

    /// <summary>
    /// Gets the name of the operator.
    /// </summary>
    /// <returns>System.String.</returns>
    public virtual string GetKindName()
    {
        var typeName = this.GetType().Name;
        var separatorChar = typeName.LastIndexOf('.');
        if (separatorChar >= 0)
        {
            typeName = typeName.Substring(separatorChar + 1);
        }

        var reserultString = typeName.ToLower();

        return reserultString;
    }

    /// <summary>
    /// Does operator processing
    /// </summary>
    /// <param name="feeder">The feeder.</param>
    /// <returns>true if operation succeeds, false otherwise.</returns>
    public override bool Do(ExecutionContext feeder)
    {
        // The mark is saved before any checks, so the error paths below also run after it.
        feeder.SaveMark();
        // Having too few operands is reported, but true is still returned, so the caller goes on
        // with the next operator.
        if (allowedTypes.Length > feeder.GetCount())
        {
            ProtocolMessage.SendError(feeder, new DefaultTitleProvider());
            return true;
        }

        if (!feeder.CheckArguments(allowedTypes))
        {
            // A TransferAction with wrong argument types reports no error and only writes an empty
            // console line.
            if (this is TransferAction)
            {
                Console.WriteLine();
            }
            else
            {
                ProtocolMessage.SendError(feeder, new NameOnlyHandler());
            }

            return true;
        }
        return Process(feeder);
    }

    public override string GetDescription() => StringDecoder2.GetString(1581229992);

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
    public override int GetHashCode()
    {
        // Hash and equality depend only on the concrete type, so all instances of one handler
        // class are interchangeable as keys.
        var result = this.GetType().GetHashCode();

        return result;
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj) => obj is ArgumentHandler && this.GetType() == obj.GetType();

    /// <summary>
    /// Returns this instance.
    /// </summary>
    /// <returns>This instance.</returns>
    public override object Clone() => this;

    /// <summary>
    /// Returns this instance as a <see cref="ProtocolMessage" />.
    /// </summary>
    /// <returns>This instance.</returns>
    public override ProtocolMessage CloneMessage() => this;

    /// <summary>
    /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Nothing is written; the serialization constructor rebuilds only the base state.
        return;
    }

    public override string GetSummary() => this.GetKindName();

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
    public override string ToString()
    {
        var str = StringDecoder2.GetString(1580385071) + this.GetKindName();

        return str;
    }
}
