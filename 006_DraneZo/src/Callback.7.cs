using System; internal delegate void Callback();
