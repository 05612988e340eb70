using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// System document repository
    /// </summary>
    public class SystemDocumentRepository : EntitiesRepository<SystemDocument>, ISystemDocumentRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDocumentRepository"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public SystemDocumentRepository(ISazaldeTorb context)
            : base(context)
        {
        }
    }
}
