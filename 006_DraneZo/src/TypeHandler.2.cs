using System.IO; using System; internal delegate void TypeHandler(object sender, System.Type type);
