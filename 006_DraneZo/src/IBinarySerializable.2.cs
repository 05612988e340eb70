/*
 * Lets a type write itself to a BinaryWriter and restore itself from a BinaryReader.
 */
using System.IO;

internal interface IBinarySerializable {
  void Deserialize ( BinaryReader reader ) ; 
  void Serialize ( BinaryWriter writer ) ; 
}
