/*
 * Participant repository. It looks up a participant by guid or final MD5, and returns all
 * participants with a given FormParticipantStatus as an array.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;

namespace Galnoras.Data.Signature
{
    public interface ISignatureFormParticipantRepository : IRepository<SignatureFormParticipant>
    {
        SignatureFormParticipant GetByGuid(string guid);
        SignatureFormParticipant[] GetByStatus(FormParticipantStatus status);
        SignatureFormParticipant GetByFinalMd5(string md5);
    }
}
