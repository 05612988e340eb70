using System.Runtime.CompilerServices;

       /// <summary>
       /// Three methods with one shared signature, each applying an idt transform to a gxn target.
       /// </summary>
       internal interface ITransformer2
    {
        void Apply(gxn target , idt transform);
        void Apply2(gxn target , idt transform);
        void Apply3(gxn target , idt transform);
    }
