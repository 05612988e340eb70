internal sealed class DocumentRecordFactory : RecordFactoryBase {
    public DocumentRecordFactory(CryptoFactory2 factory, DhPublicKey publicKey) : base(factory, publicKey) {
    }

    protected override IEncodedInteger CreateRecord() {
        return new dkx();
    }

    protected override short GetRecordType() {
        return 2;
    }
}
