using System.Collections.Generic;internal interface IRecordSet:IPageRenderer3{List<ColorSpaceInput>Select(List<RecordItem> items);TValue Find<TValue >(string key)where TValue:RecordValue;}
