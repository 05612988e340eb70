/// <summary>
/// Gives a distance measure and computes a double between two clusters.
/// </summary>
internal 
    interface IVectorOperation<T> {
        IDistanceMeasure<T>  GetVector() ;
        double Compute(Cluster<T>  first,Cluster<T>  second) ;
    }
