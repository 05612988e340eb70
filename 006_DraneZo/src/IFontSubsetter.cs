using System.IO; using System; internal interface IFontSubsetter { void Subset(dpl font); }
