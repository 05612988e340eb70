/// <summary>
/// Creates EncryptingTransform objects for the IDataEncoder interface, passing along the direction
/// flag, the cipher parameters and the two object identifiers that the constructors store.
/// </summary>
internal sealed class BindingFactory : IDataEncoder
{
    private readonly ObjectIdentifier primaryOid;

    private readonly ObjectIdentifier secondaryOid;

    object IDataEncoder.Create(bool forEncryption, CipherParameters parameters)
    {
        return new EncryptingTransform(forEncryption, parameters, this.primaryOid, this.secondaryOid);
    }

    /// <summary>
    /// The single-identifier form stores the same identifier as both primary and secondary.
    /// </summary>
    internal BindingFactory(ObjectIdentifier oid)
    {
        this.primaryOid = oid;
        this.secondaryOid = oid;
    }

    internal BindingFactory(ObjectIdentifier primary, ObjectIdentifier secondary)
    {
        this.primaryOid = primary;
        this.secondaryOid = secondary;
    }
}
