/// <summary>
/// Contract for a function of two doubles that returns a double.
/// </summary>
internal 
    interface IBinaryFunction {
        double Compute(double  x,double  y) ;
    }
