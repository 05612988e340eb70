/// <summary>
/// Members number upward from Em as 1, ending with Percentage as 27, so 0 has no name.
/// </summary>
internal enum CssUnit2{Em=1,Ex,Ch,Rem,Vw,Vh,Vmin,Vmax,Cm,Mm,Q,In,Pc,Pt,Px,Deg,Grad,Rad,Turn,S,Ms,Hz,KHz,Dpi,Dpcm,Dppx,Percentage}
