/*
 * Returns email template content as a Stream, either the default for an integer template type or a
 * given user's own template.
 */
using Galnoras.Storage;
using System.IO;
using System.Web.Compilation;
using Galnoras.Utils;
using StructureMap;
using Galnoras.Data.Signature;
using Galnoras.Utils.Config;

namespace Galnoras.Signature
{
    public interface ISignatureEmailTemplateService
    {
        Stream GetDefaultEmailTemplate(int templateType);
        Stream GetUserEmailTemplate(string userId, int templateType);
    }
}
