/*
 * Create, update and delete operations over signature document fields and their locations, each
 * write returning a bool. Fields are listed by document guid and locations by field id.
 */
using Galnoras.Data;
using Galnoras.Data.Signature;
using Galnoras.Security;
using Galnoras.Utils;

namespace Galnoras.Signature
{
    public interface ISignatureDocumentFieldService
    {
        bool AddField(SignatureDocumentField field);
        bool UpdateField(SignatureDocumentField field);
        bool DeleteField(SignatureDocumentField field);
        SignatureDocumentField GetField(decimal fieldId);
        SignatureDocumentField[] GetFields(string documentGuid);

        /// <summary>
        /// Takes a decimal id and returns one location entity.
        /// </summary>
        SignatureDocumentFieldLocation GetLocation(decimal location);
        bool AddFieldLocation(SignatureDocumentFieldLocation location);
        bool UpdateFieldLocation(SignatureDocumentFieldLocation location);
        bool DeleteFieldLocation(SignatureDocumentFieldLocation location);
        SignatureDocumentFieldLocation[] GetFieldLocations(decimal fieldId);
    }
}
