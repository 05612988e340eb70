/*
 * Three ordered levels with implicit values Low=0, Middle=1 and High=2.
 */
using System;

namespace GalnoRas.Comparison.Options
{
    public enum DetalisationLevel : int
    {        
        Low,
        
        Middle,

        High
    }
}
