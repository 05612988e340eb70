/*
 * Supplies the ListAdapter its two factories: a new Accumulator as the base config, and a Pipeline
 * built from a given Accumulator and the sub-config factory passed with it.
 */
using System;
 
 
internal sealed class Aggregator : ListAdapter<Pipeline, Accumulator, InputValue>
{
    
    protected override Pipeline __na1ceddd2d4aaed4f7051c0b2(Accumulator config, Func<Accumulator, Accumulator> subConfigFactory)
    {
        Accumulator config2 = config;
        Func<Accumulator, Accumulator> subConfigFactory2 = subConfigFactory;
 
        Pipeline pipeline = new Pipeline(config2, subConfigFactory2);
        return pipeline;
    }
    
    protected override Accumulator __na1ceddd2d4aaed4f7051c0b2()
    {
        return new Accumulator();
    }
}
