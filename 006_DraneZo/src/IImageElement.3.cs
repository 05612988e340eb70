using System.IO; using System; internal interface IImageElement : qe, hwa, sfm, hxi, olq { DraneZo.XImage GetImage(); }
