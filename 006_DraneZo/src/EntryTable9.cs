/// <summary>
/// Supplies a fixed, ordered table of 100 bindings for the RangeTableBase base class. Each entry
/// pairs a key with EntryFlags. The key is either a single value (IndexComparer) or a start and end
/// (RangeValidator). The 48 HasMapping entries each carry a one-element array holding a target
/// value. A few entries also carry JoiningType2.NonJoining.
/// </summary>
internal sealed class EntryTable9 : RangeTableBase<EntryTable9>
{
    /// <summary>
    /// A new array is built on each call. Keys run in ascending order of their start and no two
    /// keys overlap; for example, the single key 1104 sits between the ranges 1072-1103 and
    /// 1105-1116, and 1117 sits between 1105-1116 and 1118-1119.
    /// </summary>
    protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
    {
        // The first four single keys map 1068-1071 to 1100-1103, an offset of 32, and those
        // targets fall inside the unmapped range 1072-1103. From 1120 to 1153, and again from 1162
        // to 1213, the entries come in pairs: an even key with HasMapping maps to the next value,
        // for example 1120 to 1121, and is followed by an entry for that odd value with
        // EntryFlags.None. Between the two runs, 1154 and the range 1160-1161 are marked
        // NonJoining, while 1155-1158 and 1159 are not.
        ResolvedBinding[] result = new ResolvedBinding[]
        {
            (new ResolvedBinding(new IndexComparer(1068), EntryFlags.HasMapping, new int[]
            {
                1100
            })),
            (new ResolvedBinding(new IndexComparer(1069), EntryFlags.HasMapping, new int[]
            {
                1101
            })),
            (new ResolvedBinding(new IndexComparer(1070), EntryFlags.HasMapping, new int[]
            {
                1102
            })),
            (new ResolvedBinding(new IndexComparer(1071), EntryFlags.HasMapping, new int[]
            {
                1103
            })),
            (new ResolvedBinding(new RangeValidator(1072, 1103), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1104), EntryFlags.None)),
            (new ResolvedBinding(new RangeValidator(1105, 1116), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1117), EntryFlags.None)),
            (new ResolvedBinding(new RangeValidator(1118, 1119), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1120), EntryFlags.HasMapping, new int[]
            {
                1121
            })),
            (new ResolvedBinding(new IndexComparer(1121), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1122), EntryFlags.HasMapping, new int[]
            {
                1123
            })),
            (new ResolvedBinding(new IndexComparer(1123), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1124), EntryFlags.HasMapping, new int[]
            {
                1125
            })),
            (new ResolvedBinding(new IndexComparer(1125), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1126), EntryFlags.HasMapping, new int[]
            {
                1127
            })),
            (new ResolvedBinding(new IndexComparer(1127), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1128), EntryFlags.HasMapping, new int[]
            {
                1129
            })),
            (new ResolvedBinding(new IndexComparer(1129), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1130), EntryFlags.HasMapping, new int[]
            {
                1131
            })),
            (new ResolvedBinding(new IndexComparer(1131), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1132), EntryFlags.HasMapping, new int[]
            {
                1133
            })),
            (new ResolvedBinding(new IndexComparer(1133), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1134), EntryFlags.HasMapping, new int[]
            {
                1135
            })),
            (new ResolvedBinding(new IndexComparer(1135), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1136), EntryFlags.HasMapping, new int[]
            {
                1137
            })),
            (new ResolvedBinding(new IndexComparer(1137), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1138), EntryFlags.HasMapping, new int[]
            {
                1139
            })),
            (new ResolvedBinding(new IndexComparer(1139), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1140), EntryFlags.HasMapping, new int[]
            {
                1141
            })),
            (new ResolvedBinding(new IndexComparer(1141), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1142), EntryFlags.HasMapping, new int[]
            {
                1143
            })),
            (new ResolvedBinding(new IndexComparer(1143), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1144), EntryFlags.HasMapping, new int[]
            {
                1145
            })),
            (new ResolvedBinding(new IndexComparer(1145), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1146), EntryFlags.HasMapping, new int[]
            {
                1147
            })),
            (new ResolvedBinding(new IndexComparer(1147), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1148), EntryFlags.HasMapping, new int[]
            {
                1149
            })),
            (new ResolvedBinding(new IndexComparer(1149), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1150), EntryFlags.HasMapping, new int[]
            {
                1151
            })),
            (new ResolvedBinding(new IndexComparer(1151), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1152), EntryFlags.HasMapping, new int[]
            {
                1153
            })),
            (new ResolvedBinding(new IndexComparer(1153), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1154), EntryFlags.None, new JoiningType2?(JoiningType2.NonJoining))),
            (new ResolvedBinding(new RangeValidator(1155, 1158), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1159), EntryFlags.None)),
            (new ResolvedBinding(new RangeValidator(1160, 1161), EntryFlags.None, new JoiningType2?(JoiningType2.NonJoining))),
            (new ResolvedBinding(new IndexComparer(1162), EntryFlags.HasMapping, new int[]
            {
                1163
            })),
            (new ResolvedBinding(new IndexComparer(1163), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1164), EntryFlags.HasMapping, new int[]
            {
                1165
            })),
            (new ResolvedBinding(new IndexComparer(1165), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1166), EntryFlags.HasMapping, new int[]
            {
                1167
            })),
            (new ResolvedBinding(new IndexComparer(1167), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1168), EntryFlags.HasMapping, new int[]
            {
                1169
            })),
            (new ResolvedBinding(new IndexComparer(1169), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1170), EntryFlags.HasMapping, new int[]
            {
                1171
            })),
            (new ResolvedBinding(new IndexComparer(1171), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1172), EntryFlags.HasMapping, new int[]
            {
                1173
            })),
            (new ResolvedBinding(new IndexComparer(1173), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1174), EntryFlags.HasMapping, new int[]
            {
                1175
            })),
            (new ResolvedBinding(new IndexComparer(1175), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1176), EntryFlags.HasMapping, new int[]
            {
                1177
            })),
            (new ResolvedBinding(new IndexComparer(1177), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1178), EntryFlags.HasMapping, new int[]
            {
                1179
            })),
            (new ResolvedBinding(new IndexComparer(1179), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1180), EntryFlags.HasMapping, new int[]
            {
                1181
            })),
            (new ResolvedBinding(new IndexComparer(1181), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1182), EntryFlags.HasMapping, new int[]
            {
                1183
            })),
            (new ResolvedBinding(new IndexComparer(1183), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1184), EntryFlags.HasMapping, new int[]
            {
                1185
            })),
            (new ResolvedBinding(new IndexComparer(1185), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1186), EntryFlags.HasMapping, new int[]
            {
                1187
            })),
            (new ResolvedBinding(new IndexComparer(1187), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1188), EntryFlags.HasMapping, new int[]
            {
                1189
            })),
            (new ResolvedBinding(new IndexComparer(1189), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1190), EntryFlags.HasMapping, new int[]
            {
                1191
            })),
            (new ResolvedBinding(new IndexComparer(1191), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1192), EntryFlags.HasMapping, new int[]
            {
                1193
            })),
            (new ResolvedBinding(new IndexComparer(1193), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1194), EntryFlags.HasMapping, new int[]
            {
                1195
            })),
            (new ResolvedBinding(new IndexComparer(1195), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1196), EntryFlags.HasMapping, new int[]
            {
                1197
            })),
            (new ResolvedBinding(new IndexComparer(1197), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1198), EntryFlags.HasMapping, new int[]
            {
                1199
            })),
            (new ResolvedBinding(new IndexComparer(1199), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1200), EntryFlags.HasMapping, new int[]
            {
                1201
            })),
            (new ResolvedBinding(new IndexComparer(1201), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1202), EntryFlags.HasMapping, new int[]
            {
                1203
            })),
            (new ResolvedBinding(new IndexComparer(1203), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1204), EntryFlags.HasMapping, new int[]
            {
                1205
            })),
            (new ResolvedBinding(new IndexComparer(1205), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1206), EntryFlags.HasMapping, new int[]
            {
                1207
            })),
            (new ResolvedBinding(new IndexComparer(1207), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1208), EntryFlags.HasMapping, new int[]
            {
                1209
            })),
            (new ResolvedBinding(new IndexComparer(1209), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1210), EntryFlags.HasMapping, new int[]
            {
                1211
            })),
            (new ResolvedBinding(new IndexComparer(1211), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1212), EntryFlags.HasMapping, new int[]
            {
                1213
            })),
            (new ResolvedBinding(new IndexComparer(1213), EntryFlags.None)),
            (new ResolvedBinding(new IndexComparer(1214), EntryFlags.HasMapping, new int[]
            {
                1215
            }))
        };
        // The last entry maps 1214 to 1215, which has no entry of its own here, unlike every other
        // target in the paired runs. No range entry carries a mapping, and NonJoining appears only
        // on 1154 and 1160-1161.
        return result;
    }
}
