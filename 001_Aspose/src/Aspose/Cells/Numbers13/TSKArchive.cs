/*
 * Reads annotation authors and custom-format conditions from protobuf streams.
 * TSKAnnotationAuthorStorageArchive.Read loads the storage message and collects every author
 * reference in it. It then reads each referenced author record and stores its name in the author
 * map of Numbers13Data, keyed by the reference identifier. TSKCustomFormatArchiveCondition parses
 * one length-prefixed condition, including a nested format struct.
 */
using System.Collections.Generic;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    class TSKAnnotationAuthorStorageArchive
    {
        Numbers13Data numbersData;
        List<TSPReference> annotation_authors;
        internal TSKAnnotationAuthorStorageArchive(Numbers13Data numbersData)
        {
            this.numbersData = numbersData;
            this.annotation_authors = new List<TSPReference>();
        }
        /// <summary>
        /// Authors are read only after the storage loop finishes, so all references are collected
        /// before any author record is opened; if the storage message cannot be created, nothing is
        /// read.
        /// </summary>
        internal void Read(TspComponentInfo componentInfo, TSPReference reference)
        {
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(reference.identifier,
                NumbersMessageType.TSKAnnotationAuthorStorageArchive,
                componentInfo, true);
            if (impProtobuf == null) return;
            // A len of 1 is not below 0, so no length prefix is read and the stream starts at its
            // first tag.
            ReadTSKAnnotationAuthorStorageArchive(impProtobuf, 1);
            // Author records are looked up in the component currently being read rather than in
            // the componentInfo argument.
            var cpComponent = this.numbersData._curComponentInfo;
            foreach (TSPReference tspReference in annotation_authors)
            {
                ReadAuthor(cpComponent, tspReference);
            }
        }
        void ReadTSKAnnotationAuthorStorageArchive(ImpProtobuf impProtobuf, int len)
        {
            ProtobufTag protobufTag;
            if (len < 0)
            {
                int length = impProtobuf.ReadLength();
            }
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1://annotation_authors
                        // Field 1 repeats once per author, and the references are kept in stream
                        // order.
                        TSPReference tspReference = TSPReference.Read(impProtobuf);
                        annotation_authors.Add(tspReference);
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }

        void ReadAuthor(TspComponentInfo componentInfo, TSPReference reference)
        {
            ImpProtobuf impProtobuf = numbersData.CreateProtobuf(reference.identifier,
                NumbersMessageType.TSKAnnotationAuthorArchive,
                componentInfo, true);
            if (impProtobuf == null) return;
            ReadTSKAnnotationAuthorArchive(impProtobuf, 1, reference.identifier);
        }
        void ReadTSKAnnotationAuthorArchive(ImpProtobuf impProtobuf, int len, int id)
        {
            ProtobufTag protobufTag;
            if (len < 0)
            {
                int length = impProtobuf.ReadLength();
            }
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0: return;
                    case 1:// = id
                        // The string is stored under the identifier of the reference that led to
                        // this record.
                        numbersData._annotationAuthorMap.Add(id, impProtobuf.ReadString());
                        break;
                    case 4://nickname
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// One condition of a custom format: a type, a value held both from a float field and from a
    /// double field, and a nested format struct that shares this object's Numbers13Data.
    /// </summary>
    class TSKCustomFormatArchiveCondition
    {
        //mapping from TSKCustomFormatArchive
        internal int condition_type;
        internal double condition_value;
        internal double condition_value_dbl;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal TSKFormatStructArchive condition_format;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Numbers13Data numbersData;

        internal TSKCustomFormatArchiveCondition(Numbers13Data numbersData)
        {
            this.numbersData = numbersData;
        }

        internal void ReadConditions(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            ProtobufTag protobufTag;
            while (true)
            {
                protobufTag = impProtobuf.ReadTag();
                switch (protobufTag.FieldIndex)
                {
                    case 0:
                        return;
                    case 1://id:1 conditionType
                        condition_type = impProtobuf.ReadInt32();
                        break;
                    case 2://id:2 conditionValue
                        // Field 2 is read as a float and widened into a double; field 4 carries a
                        // separate double in condition_value_dbl.
                        this.condition_value = impProtobuf.ReadFloat();
                        break;
                    case 3://id:3 TSKFormatStructArchive
                        // A repeated field 3 replaces the earlier format struct with a new one.
                        condition_format = new TSKFormatStructArchive(numbersData);
                        condition_format.Read(impProtobuf);
                        break;
                    case 4://id:4 conditionValueDbl
                        this.condition_value_dbl = impProtobuf.ReadDouble();
                        break;
                    default:
                        impProtobuf.SkipField(protobufTag.WireType);
                        break;
                }
            }
        }

    }
}
