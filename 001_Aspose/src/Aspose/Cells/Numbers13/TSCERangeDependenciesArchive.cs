/*
 * Collects every range back-dependency entry of a protobuf message into a list. Each occurrence of
 * field 2 is decoded and appended as one item, and all other fields are skipped.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
	/// <summary>
	/// iWork12 protobuf org::apache::iWork13::TSCE::RangeDependenciesArchive 
	/// </summary>
	internal class TSCERangeDependenciesArchive
	{
		internal List<TSCERangeBackDependencyArchive> range_back_dependency_list;

		internal TSCERangeDependenciesArchive()
		{
			range_back_dependency_list = new List<TSCERangeBackDependencyArchive>();
		}

		/// <summary>
		/// Builds and returns a new object and leaves the instance it is called on unchanged, so
		/// callers must use the return value.
		/// </summary>
		internal TSCERangeDependenciesArchive Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			var newObj = new TSCERangeDependenciesArchive();
			int num = impProtobuf.ReadLength();
			while (true)
			{
			   var tag = impProtobuf.ReadTag();

			   switch (tag.FieldIndex)
			   {
					  case 0:
							return newObj;
					  case 2:
							var tSCERangeBackDependencyArchive = new TSCERangeBackDependencyArchive();
						  TSCERangeBackDependencyArchive item2 = tSCERangeBackDependencyArchive.Read(impProtobuf);
						  newObj.range_back_dependency_list.Add(item2);
						  break;
					  default:
						  impProtobuf.SkipField(tag.WireType);
						  break;
			   }
			}
		}
	}
}
