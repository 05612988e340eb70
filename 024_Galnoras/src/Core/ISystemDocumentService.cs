/*
 * Declares add, remove, update and id lookup of SystemDocument records; each change returns a
 * bool.
 */
using Galnoras.Common;
using Galnoras.Data;

namespace Galnoras.Core
{
    public interface ISystemDocumentService
    {
        bool AddSystemDocument(SystemDocument item);

        bool RemoveSystemDocument(SystemDocument item);

        bool UpdateSystemDocument(SystemDocument item);

        SystemDocument GetSystemDocument(decimal id);
    }
}
