/// <summary>
/// Resolves an entity within a context to a match result, starting from either a path string or a
/// file store.
/// </summary>
internal 
    interface IResolver6 {
        /// <summary>
        /// Eight overloads cover four entity types, EntityA to EntityD, each with a string path
        /// form and an IFileStore form.
        /// </summary>
        MatchResult Resolve(EntityContext  context,EntityA  entity,string  path) ;
        MatchResult Resolve(EntityContext  context,EntityA  entity,IFileStore  store) ;
        MatchResult Resolve(EntityContext  context,EntityB  entity,string  path) ;
        MatchResult Resolve(EntityContext  context,EntityB  entity,IFileStore  store) ;
        MatchResult Resolve(EntityContext  context,EntityC  entity,string  path) ;
        MatchResult Resolve(EntityContext  context,EntityC  entity,IFileStore  store) ;
        MatchResult Resolve(EntityContext  context,EntityD  entity,string  path) ;
        MatchResult Resolve(EntityContext  context,EntityD  entity,IFileStore  store) ;
    }
