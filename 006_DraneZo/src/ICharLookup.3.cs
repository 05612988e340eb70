using System; internal interface ICharLookup { char GetCharAt(string key); }
