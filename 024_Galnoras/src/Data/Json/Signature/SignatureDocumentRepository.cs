/*
 * Stores signature documents in the generic JSON repository and adds a lookup by Guid. One
 * constructor asks the path finder for the "signdocs" location; the other takes a file path
 * directly.
 */
using System.Web;
using Galnoras.Core.Exceptions;
using Galnoras.Data.Json.Signature.Entities;

namespace Galnoras.Data.Json.Signature {
    public class SignatureDocumentRepository : JsonRepository<SignatureDocument>, global::Galnoras.Data.Signature.ISignatureDocumentRepository {
        public SignatureDocumentRepository( IRepositoryPathFinder pathFinder ) : base( pathFinder.Find( "signdocs" ) ) {}

        public SignatureDocumentRepository( string filePath ) : base( filePath ) {}

        public SignatureDocument GetByGuid( string guid ) {
            lock ( this._syncRoot ) {
                try {
                    // Runs under the same lock as the other reads and returns null when no
                    // document matches.
                    var item = this.Data.Find( o => o.Guid == guid );

                    return item;
                }
                catch ( Utils.JsonFileException ex ) {
                    throw new GalnorasCoreException( string.Format( "Item {0} not found", guid ), ex );
                }
            }
        }
    }
}
