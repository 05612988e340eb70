using System; internal interface IValueHolder { object GetValue(); }
