/*
 * Field location repository whose one query narrows locations by envelope, document and recipient
 * guids together and returns an array.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureEnvelopeFieldLocationRepository : IRepository<SignatureEnvelopeFieldLocation>
    {
        SignatureEnvelopeFieldLocation[] GetEnvelopeLocations(string envelopeGuid, string documentGuid, string recipientGuid);
    }
}
