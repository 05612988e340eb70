using System.IO; using System.Collections.Generic; using System; internal interface IRenderContext { System.Collections.Generic.IList<IAnnotation> GetChildren(); zes GetContext(); }
