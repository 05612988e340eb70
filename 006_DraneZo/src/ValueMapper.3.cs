/// <summary>
/// Abstract repository of reference types that gets an item and tests membership.
/// </summary>
internal 
    abstract class ValueMapper<T>
        :IRepository<T> where T :class  
 {
        public abstract T  Get() ;
        public abstract bool Contains(T  item) ;

    }
