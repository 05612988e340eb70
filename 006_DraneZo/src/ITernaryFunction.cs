/// <summary>
/// Contract for a function of three doubles that returns a double.
/// </summary>
internal 
    interface ITernaryFunction {
        double Compute(double  x,double  y,double  z) ;
    }
