using System.Collections.Generic; using System; internal interface IToggle { bool IsOn(); void Switch(); }
