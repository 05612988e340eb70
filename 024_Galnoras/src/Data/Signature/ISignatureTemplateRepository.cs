/*
 * Template repository. It offers a paged listing for an owner, a guid lookup, per-user name checks
 * and unique-name generation.
 */
using Galnoras.Data.MsSql.Entity6.Signature.DataContext;
using Galnoras.Common;

namespace Galnoras.Data.Signature
{
    public interface ISignatureTemplateRepository : IRepository<SignatureTemplate>
    {
        /// <summary>
        /// Unlike the envelope and form listings, every filter here is a required parameter with no
        /// default value.
        /// </summary>
        PagedResult<SignatureTemplate> GetForUser(decimal id, int page, int itemsPerPage, string documentGuid, string recipientName, string name, string tag);
        SignatureTemplate GetByGuid(string templateId);
        bool IsTemplateNameExists(long userId, string templateName);
        bool IsTemplateNameExists(long userId, string templateName, decimal templateId);
        string GetUniqueTemplateName(long userId, string templateName, decimal templateId);
    }
}
