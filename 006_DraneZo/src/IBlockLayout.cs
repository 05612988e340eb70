using System; internal interface IBlockLayout { int GetBlockCount(); eav GetCurrentBlock(); dzv Layout(dzv[] blocks, hzi area); bool IsComplete(); }
