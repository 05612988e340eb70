/*
 * Builds the streams used to read and open package data. EncryptedPackageLoader needs SetScope
 * before Scope, because Scope reads the random source and lookup key that SetScope stores. Scope
 * then derives a key and IV from the key owner's encryption info and returns a decrypting
 * CipherInput's stream paired with that input. OpenStreamProvider opens the file named by DataDir
 * into the options and leaves closing to the options object.
 */
using System.IO;
using Aspose.Cells;

internal sealed class EncryptedPackageLoader : IScopeHolder
{
    RandomSource3 _randomSource;
    LookupKey _lookupKey;

    public EncryptedPackageLoader()
    {
    }

    public void SetScope(RecordBase3 record)
    {
        _randomSource = record.GetRandomSource();
        _lookupKey = ((StyleReference)(object)record).GetStyle();
    }

    public OperandPair Scope()
    {
        byte[] key, iv;
        // The key and iv come from DeriveKey's out parameters, so they hold no value until this
        // call returns.
        _lookupKey.Owner().GetEncryptionInfo().DeriveKey(_randomSource, out key, out iv);
        CipherInput input = new CipherInput(_lookupKey, key, iv, CipherInput.CipherMode.Decrypt);
        return new OperandPair(input.GetStream(), input);
    }
}

internal sealed class OpenStreamProvider : IStreamProvider
{
    public OpenStreamProvider()
    {
    }

    public void InitStream(StreamProviderOptions selections)
    {
        selections.Stream = StreamUtilities.OpenFile(selections.DataDir);
    }

    public void CloseStream(StreamProviderOptions selections)
    {
        selections.Close();
    }
}
