/// <summary>
/// Supplies a list of TypedPipeline items through one getter.
/// </summary>
internal 
    interface IListProvider {
        System.Collections.Generic.IList<TypedPipeline>  GetItems() ;
    }
