/*
 * Holds a fixed set of RegistryEntry objects, each built from two integers, along with a loaded
 * flag that callers get and set. The entries can be read through an enumerator bound to this
 * registry. GetSortedEntries builds a sorted array of them once under a lock and caches it, and
 * later calls reuse that array. SortComparers provides the comparison used for the sort, holding
 * one shared instance and a cached delegate to its CompareEntries method.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace GalnoRas.Merger
{
	internal sealed partial class EntryRegistry
	{
		/// <summary>
		/// Each call returns a new enumerator whose Registry property points back at this instance,
		/// so the entries it yields are read from this registry. Nothing is cached here;
		/// GetSortedEntries drains one of these enumerators to build its array.
		/// </summary>
		public IEnumerable<RegistryEntry> EnumerateEntries()
		{
			return new EntryEnumerator(-2)
			{
				Registry = this
			};
		}

		/// <summary>
		/// Returns the flag last stored by SetLoaded. It is false until SetLoaded(true) is called,
		/// because the field is never initialised.
		/// </summary>
		public bool IsLoaded()
		{
			return this.loaded;
		}

		/// <summary>
		/// Stores the flag as given with no lock and no check, so the last caller wins. Nothing
		/// else in this class reads or writes it.
		/// </summary>
		public void SetLoaded(bool a)
		{
			this.loaded = a;
		}

		/// <summary>
		/// Builds the sorted array lazily, and only on the first call. After that every call
		/// returns the same array instance without sorting again. The outer null check skips the
		/// lock once the array exists. The inner check makes a second thread that waited on the
		/// lock reuse the first thread's result instead of building and sorting again.
		/// </summary>
		public RegistryEntry[] GetSortedEntries()
		{
			if (this.sortedEntries == null)
			{
				EntryRegistry obj = this;
				// The lock is taken on the registry object itself, so any other code that locks on
				// the same registry instance waits for this build to finish.
				lock (obj)
				{
					if (this.sortedEntries == null)
					{
						// A starting capacity of 256 lets the list hold up to 256 entries before
						// it has to grow. That covers the 213 entry fields declared here.
						List<RegistryEntry> list = new List<RegistryEntry>(256);
						IEnumerator<RegistryEntry> enumerator = this.EnumerateEntries().GetEnumerator();
						// The try/finally disposes the enumerator even if MoveNext or Add throws.
						// In that case sortedEntries stays null, and the next call tries the build
						// again.
						try
						{
							while (enumerator.MoveNext())
							{
								RegistryEntry entry = enumerator.Current;
								list.Add(entry);
							}
						}
						finally
						{
							if (enumerator != null)
							{
								enumerator.Dispose();
							}
						}
						// The comparison delegate is created only while the static cache is null,
						// then stored and reused for every later sort. List.Sort is unstable, so
						// entries that CompareEntries treats as equal may come out in any order
						// between them.
						list.Sort(SortComparers.CachedComparison ?? (SortComparers.CachedComparison = new Comparison<RegistryEntry>(SortComparers.Instance.CompareEntries)));
						// The array is assigned only after sorting finishes, so a thread that sees
						// a non-null value through the outer check gets the already sorted result.
						// Callers share this one array, and a change made through it is seen by
						// every later caller.
						this.sortedEntries = list.ToArray();
					}
				}
			}
			return this.sortedEntries;
		}

		/// <summary>
		/// These fields are instance fields, so each new EntryRegistry builds its own 213
		/// RegistryEntry objects in declaration order when it is constructed. Declaration order
		/// does not decide the order GetSortedEntries returns, because that array is sorted with
		/// CompareEntries.
		/// </summary>
		public readonly RegistryEntry Entry001 = new RegistryEntry(911264101, 3);
		public readonly RegistryEntry Entry002 = new RegistryEntry(-2115494149, 3);
		/// <summary>
		/// The second argument varies across the entries, from 0 at the lowest to 12 at the
		/// highest. Most entries pass 3 and many pass 10.
		/// </summary>
		public readonly RegistryEntry Entry003 = new RegistryEntry(1297562591, 12);
		public readonly RegistryEntry Entry004 = new RegistryEntry(-163480594, 10);
		public readonly RegistryEntry Entry005 = new RegistryEntry(-2034437487, 10);
		public readonly RegistryEntry Entry006 = new RegistryEntry(1834608855, 3);
		public readonly RegistryEntry Entry007 = new RegistryEntry(-1799998531, 3);
		public readonly RegistryEntry Entry008 = new RegistryEntry(-1765023950, 3);
		public readonly RegistryEntry Entry009 = new RegistryEntry(-414447650, 3);
		public readonly RegistryEntry Entry010 = new RegistryEntry(1910463908, 3);
		public readonly RegistryEntry Entry011 = new RegistryEntry(-1267872669, 3);
		public readonly RegistryEntry Entry012 = new RegistryEntry(2031766804, 10);
		public readonly RegistryEntry Entry013 = new RegistryEntry(150524807, 3);
		public readonly RegistryEntry Entry014 = new RegistryEntry(1595731004, 10);
		public readonly RegistryEntry Entry015 = new RegistryEntry(1268569086, 4);
		public readonly RegistryEntry Entry016 = new RegistryEntry(628772903, 10);
		public readonly RegistryEntry Entry017 = new RegistryEntry(-1677006158, 3);
		public readonly RegistryEntry Entry018 = new RegistryEntry(-725026482, 9);
		public readonly RegistryEntry Entry019 = new RegistryEntry(-1814285733, 12);
		public readonly RegistryEntry Entry020 = new RegistryEntry(557152545, 10);
		public readonly RegistryEntry Entry021 = new RegistryEntry(741137877, 3);
		public readonly RegistryEntry Entry022 = new RegistryEntry(1611046720, 10);
		public readonly RegistryEntry Entry023 = new RegistryEntry(-662156907, 3);
		public readonly RegistryEntry Entry024 = new RegistryEntry(-110318330, 3);
		public readonly RegistryEntry Entry025 = new RegistryEntry(-1420069058, 3);
		public readonly RegistryEntry Entry026 = new RegistryEntry(1121482718, 3);
		public readonly RegistryEntry Entry027 = new RegistryEntry(2000736766, 3);
		public readonly RegistryEntry Entry028 = new RegistryEntry(1282940413, 3);
		public readonly RegistryEntry Entry029 = new RegistryEntry(-2074199536, 3);
		public readonly RegistryEntry Entry030 = new RegistryEntry(55843108, 3);
		public readonly RegistryEntry Entry031 = new RegistryEntry(1477217218, 3);
		public readonly RegistryEntry Entry032 = new RegistryEntry(11209881, 10);
		public readonly RegistryEntry Entry033 = new RegistryEntry(-558076885, 12);
		public readonly RegistryEntry Entry034 = new RegistryEntry(-1833008888, 9);
		public readonly RegistryEntry Entry035 = new RegistryEntry(-1535582856, 4);
		public readonly RegistryEntry Entry036 = new RegistryEntry(43415084, 3);
		public readonly RegistryEntry Entry037 = new RegistryEntry(1406874835, 3);
		public readonly RegistryEntry Entry038 = new RegistryEntry(-1766444676, 3);
		public readonly RegistryEntry Entry039 = new RegistryEntry(-1414678559, 3);
		public readonly RegistryEntry Entry040 = new RegistryEntry(915838957, 3);
		public readonly RegistryEntry Entry041 = new RegistryEntry(-860828114, 3);
		public readonly RegistryEntry Entry042 = new RegistryEntry(925263052, 3);
		public readonly RegistryEntry Entry043 = new RegistryEntry(-574478273, 10);
		public readonly RegistryEntry Entry044 = new RegistryEntry(904689700, 3);
		public readonly RegistryEntry Entry045 = new RegistryEntry(-1753028836, 3);
		public readonly RegistryEntry Entry046 = new RegistryEntry(-1478301237, 3);
		public readonly RegistryEntry Entry047 = new RegistryEntry(1200547279, 3);
		public readonly RegistryEntry Entry048 = new RegistryEntry(-1521170590, 3);
		public readonly RegistryEntry Entry049 = new RegistryEntry(-1349567324, 3);
		public readonly RegistryEntry Entry050 = new RegistryEntry(-483506595, 3);
		public readonly RegistryEntry Entry051 = new RegistryEntry(-1909178554, 3);
		public readonly RegistryEntry Entry052 = new RegistryEntry(304931800, 3);
		public readonly RegistryEntry Entry053 = new RegistryEntry(1110264704, 10);
		public readonly RegistryEntry Entry054 = new RegistryEntry(-1077815103, 3);
		public readonly RegistryEntry Entry055 = new RegistryEntry(2099673709, 3);
		public readonly RegistryEntry Entry056 = new RegistryEntry(1559985814, 10);
		public readonly RegistryEntry Entry057 = new RegistryEntry(469494842, 3);
		public readonly RegistryEntry Entry058 = new RegistryEntry(44465149, 4);
		public readonly RegistryEntry Entry059 = new RegistryEntry(-1703868232, 4);
		/// <summary>
		/// Entry060 and Entry121 are the only entries that pass 5 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry060 = new RegistryEntry(-2128773989, 5);
		public readonly RegistryEntry Entry061 = new RegistryEntry(1776573600, 3);
		public readonly RegistryEntry Entry062 = new RegistryEntry(-217947329, 10);
		public readonly RegistryEntry Entry063 = new RegistryEntry(-792658140, 10);
		public readonly RegistryEntry Entry064 = new RegistryEntry(-1688098693, 3);
		public readonly RegistryEntry Entry065 = new RegistryEntry(-674448292, 3);
		public readonly RegistryEntry Entry066 = new RegistryEntry(676951641, 3);
		public readonly RegistryEntry Entry067 = new RegistryEntry(1424901224, 10);
		public readonly RegistryEntry Entry068 = new RegistryEntry(705202380, 12);
		public readonly RegistryEntry Entry069 = new RegistryEntry(-1043475162, 3);
		public readonly RegistryEntry Entry070 = new RegistryEntry(1651255692, 3);
		public readonly RegistryEntry Entry071 = new RegistryEntry(1605670628, 3);
		public readonly RegistryEntry Entry072 = new RegistryEntry(-1094109389, 3);
		public readonly RegistryEntry Entry073 = new RegistryEntry(-2108097849, 3);
		public readonly RegistryEntry Entry074 = new RegistryEntry(-837825608, 3);
		public readonly RegistryEntry Entry075 = new RegistryEntry(482867365, 3);
		public readonly RegistryEntry Entry076 = new RegistryEntry(565231359, 3);
		public readonly RegistryEntry Entry077 = new RegistryEntry(-635669414, 3);
		public readonly RegistryEntry Entry078 = new RegistryEntry(1737339951, 3);
		public readonly RegistryEntry Entry079 = new RegistryEntry(521300512, 3);
		public readonly RegistryEntry Entry080 = new RegistryEntry(1948117587, 3);
		public readonly RegistryEntry Entry081 = new RegistryEntry(-271633771, 3);
		public readonly RegistryEntry Entry082 = new RegistryEntry(-1581694496, 3);
		public readonly RegistryEntry Entry083 = new RegistryEntry(-1997921, 3);
		public readonly RegistryEntry Entry084 = new RegistryEntry(1351616177, 3);
		public readonly RegistryEntry Entry085 = new RegistryEntry(-108712337, 3);
		public readonly RegistryEntry Entry086 = new RegistryEntry(107562840, 3);
		public readonly RegistryEntry Entry087 = new RegistryEntry(-1750530886, 3);
		public readonly RegistryEntry Entry088 = new RegistryEntry(2089057443, 3);
		/// <summary>
		/// Holds the cached sorted array and is null until GetSortedEntries first completes. It is
		/// written only inside the lock in that method.
		/// </summary>
		private RegistryEntry[] sortedEntries;
		public readonly RegistryEntry Entry089 = new RegistryEntry(1685955986, 3);
		public readonly RegistryEntry Entry090 = new RegistryEntry(-36371194, 10);
		public readonly RegistryEntry Entry091 = new RegistryEntry(-576728415, 3);
		public readonly RegistryEntry Entry092 = new RegistryEntry(1521883147, 3);
		public readonly RegistryEntry Entry093 = new RegistryEntry(752978705, 3);
		public readonly RegistryEntry Entry094 = new RegistryEntry(-399293869, 9);
		public readonly RegistryEntry Entry095 = new RegistryEntry(1612536857, 3);
		public readonly RegistryEntry Entry096 = new RegistryEntry(1456866482, 3);
		public readonly RegistryEntry Entry097 = new RegistryEntry(1130068897, 3);
		public readonly RegistryEntry Entry098 = new RegistryEntry(-1804556893, 3);
		public readonly RegistryEntry Entry099 = new RegistryEntry(2038004448, 3);
		public readonly RegistryEntry Entry100 = new RegistryEntry(7166603, 3);
		public readonly RegistryEntry Entry101 = new RegistryEntry(474721243, 3);
		public readonly RegistryEntry Entry102 = new RegistryEntry(1136366443, 9);
		public readonly RegistryEntry Entry103 = new RegistryEntry(1928181630, 4);
		public readonly RegistryEntry Entry104 = new RegistryEntry(-667207270, 3);
		public readonly RegistryEntry Entry105 = new RegistryEntry(353607530, 10);
		/// <summary>
		/// Entry106 is the only entry that passes 8 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry106 = new RegistryEntry(1574505386, 8);
		public readonly RegistryEntry Entry107 = new RegistryEntry(606834839, 3);
		public readonly RegistryEntry Entry108 = new RegistryEntry(-795911212, 10);
		public readonly RegistryEntry Entry109 = new RegistryEntry(-657318361, 3);
		public readonly RegistryEntry Entry110 = new RegistryEntry(624407184, 3);
		public readonly RegistryEntry Entry111 = new RegistryEntry(263684425, 4);
		public readonly RegistryEntry Entry112 = new RegistryEntry(-1261192095, 3);
		public readonly RegistryEntry Entry113 = new RegistryEntry(1623680897, 3);
		public readonly RegistryEntry Entry114 = new RegistryEntry(-1299081680, 3);
		public readonly RegistryEntry Entry115 = new RegistryEntry(59123022, 3);
		public readonly RegistryEntry Entry116 = new RegistryEntry(-1641034208, 3);
		public readonly RegistryEntry Entry117 = new RegistryEntry(-1653095937, 3);
		public readonly RegistryEntry Entry118 = new RegistryEntry(1232596431, 3);
		public readonly RegistryEntry Entry119 = new RegistryEntry(-994982107, 3);
		public readonly RegistryEntry Entry120 = new RegistryEntry(-890809002, 3);
		public readonly RegistryEntry Entry121 = new RegistryEntry(1088679358, 5);
		public readonly RegistryEntry Entry122 = new RegistryEntry(-838857134, 3);
		public readonly RegistryEntry Entry123 = new RegistryEntry(-513742849, 10);
		public readonly RegistryEntry Entry124 = new RegistryEntry(-2080847397, 3);
		public readonly RegistryEntry Entry125 = new RegistryEntry(1473972396, 3);
		public readonly RegistryEntry Entry126 = new RegistryEntry(246807067, 3);
		public readonly RegistryEntry Entry127 = new RegistryEntry(-514348104, 3);
		public readonly RegistryEntry Entry128 = new RegistryEntry(-100389631, 3);
		public readonly RegistryEntry Entry129 = new RegistryEntry(-300519253, 10);
		/// <summary>
		/// Entry130 is the only entry that passes 0 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry130 = new RegistryEntry(-1664748733, 0);
		public readonly RegistryEntry Entry131 = new RegistryEntry(1937178223, 3);
		public readonly RegistryEntry Entry132 = new RegistryEntry(-190255802, 9);
		public readonly RegistryEntry Entry133 = new RegistryEntry(-825145252, 10);
		public readonly RegistryEntry Entry134 = new RegistryEntry(1228968251, 4);
		public readonly RegistryEntry Entry135 = new RegistryEntry(803653099, 3);
		public readonly RegistryEntry Entry136 = new RegistryEntry(-246106799, 12);
		public readonly RegistryEntry Entry137 = new RegistryEntry(-1968964813, 4);
		public readonly RegistryEntry Entry138 = new RegistryEntry(1804473343, 10);
		public readonly RegistryEntry Entry139 = new RegistryEntry(1242309981, 3);
		public readonly RegistryEntry Entry140 = new RegistryEntry(1766075570, 10);
		public readonly RegistryEntry Entry141 = new RegistryEntry(1284481091, 4);
		public readonly RegistryEntry Entry142 = new RegistryEntry(-1608591014, 3);
		public readonly RegistryEntry Entry143 = new RegistryEntry(-220345139, 9);
		public readonly RegistryEntry Entry144 = new RegistryEntry(1227046891, 3);
		public readonly RegistryEntry Entry145 = new RegistryEntry(-964763433, 3);
		/// <summary>
		/// Entry146 and Entry213 are the only entries that pass 11 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry146 = new RegistryEntry(-1204669296, 11);
		public readonly RegistryEntry Entry147 = new RegistryEntry(-1753239217, 3);
		public readonly RegistryEntry Entry148 = new RegistryEntry(-1759866763, 3);
		public readonly RegistryEntry Entry149 = new RegistryEntry(610699170, 4);
		public readonly RegistryEntry Entry150 = new RegistryEntry(1570566439, 10);
		public readonly RegistryEntry Entry151 = new RegistryEntry(-913803647, 3);
		public readonly RegistryEntry Entry152 = new RegistryEntry(-1114195380, 10);
		public readonly RegistryEntry Entry153 = new RegistryEntry(1942955398, 10);
		/// <summary>
		/// The backing field for IsLoaded and SetLoaded. It starts as false.
		/// </summary>
		private bool loaded;
		public readonly RegistryEntry Entry154 = new RegistryEntry(513531343, 3);
		public readonly RegistryEntry Entry155 = new RegistryEntry(-597477838, 3);
		public readonly RegistryEntry Entry156 = new RegistryEntry(-767387040, 4);
		/// <summary>
		/// Entry157 is the only entry that passes 2 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry157 = new RegistryEntry(-1106861755, 2);
		public readonly RegistryEntry Entry158 = new RegistryEntry(-2102896678, 4);
		public readonly RegistryEntry Entry159 = new RegistryEntry(381174142, 3);
		public readonly RegistryEntry Entry160 = new RegistryEntry(-301242053, 3);
		public readonly RegistryEntry Entry161 = new RegistryEntry(-643361789, 3);
		public readonly RegistryEntry Entry162 = new RegistryEntry(222016233, 3);
		public readonly RegistryEntry Entry163 = new RegistryEntry(2003581923, 3);
		public readonly RegistryEntry Entry164 = new RegistryEntry(-660795671, 3);
		public readonly RegistryEntry Entry165 = new RegistryEntry(-1305700564, 3);
		public readonly RegistryEntry Entry166 = new RegistryEntry(220091584, 3);
		public readonly RegistryEntry Entry167 = new RegistryEntry(-1158620968, 3);
		public readonly RegistryEntry Entry168 = new RegistryEntry(-236935397, 3);
		public readonly RegistryEntry Entry169 = new RegistryEntry(-530663259, 3);
		public readonly RegistryEntry Entry170 = new RegistryEntry(1823249342, 3);
		public readonly RegistryEntry Entry171 = new RegistryEntry(1448212125, 3);
		public readonly RegistryEntry Entry172 = new RegistryEntry(-1770372270, 3);
		public readonly RegistryEntry Entry173 = new RegistryEntry(-1988527079, 12);
		public readonly RegistryEntry Entry174 = new RegistryEntry(1393852082, 3);
		public readonly RegistryEntry Entry175 = new RegistryEntry(407654019, 3);
		public readonly RegistryEntry Entry176 = new RegistryEntry(-294519124, 3);
		public readonly RegistryEntry Entry177 = new RegistryEntry(948395027, 10);
		public readonly RegistryEntry Entry178 = new RegistryEntry(502499928, 3);
		public readonly RegistryEntry Entry179 = new RegistryEntry(321231438, 3);
		public readonly RegistryEntry Entry180 = new RegistryEntry(483417871, 3);
		public readonly RegistryEntry Entry181 = new RegistryEntry(899955934, 10);
		public readonly RegistryEntry Entry182 = new RegistryEntry(-63272314, 10);
		public readonly RegistryEntry Entry183 = new RegistryEntry(-1165991608, 3);
		/// <summary>
		/// Entry184 is the only entry that passes 6 as the second argument.
		/// </summary>
		public readonly RegistryEntry Entry184 = new RegistryEntry(221276406, 6);
		public readonly RegistryEntry Entry185 = new RegistryEntry(-1244951219, 3);
		public readonly RegistryEntry Entry186 = new RegistryEntry(-1745253370, 10);
		public readonly RegistryEntry Entry187 = new RegistryEntry(-926128481, 10);
		public readonly RegistryEntry Entry188 = new RegistryEntry(1313444436, 3);
		public readonly RegistryEntry Entry189 = new RegistryEntry(2079543546, 3);
		public readonly RegistryEntry Entry190 = new RegistryEntry(1973154985, 3);
		public readonly RegistryEntry Entry191 = new RegistryEntry(-445391049, 10);
		public readonly RegistryEntry Entry192 = new RegistryEntry(-899392921, 3);
		public readonly RegistryEntry Entry193 = new RegistryEntry(-1814331748, 3);
		public readonly RegistryEntry Entry194 = new RegistryEntry(-371310941, 3);
		public readonly RegistryEntry Entry195 = new RegistryEntry(-1465363347, 3);
		public readonly RegistryEntry Entry196 = new RegistryEntry(1018833977, 3);
		public readonly RegistryEntry Entry197 = new RegistryEntry(-1936196566, 3);
		public readonly RegistryEntry Entry198 = new RegistryEntry(-164620852, 3);
		public readonly RegistryEntry Entry199 = new RegistryEntry(109461842, 3);
		public readonly RegistryEntry Entry200 = new RegistryEntry(304502066, 10);
		public readonly RegistryEntry Entry201 = new RegistryEntry(1254777348, 3);
		public readonly RegistryEntry Entry202 = new RegistryEntry(1778359777, 3);
		public readonly RegistryEntry Entry203 = new RegistryEntry(1448688942, 3);
		public readonly RegistryEntry Entry204 = new RegistryEntry(1762299611, 3);
		public readonly RegistryEntry Entry205 = new RegistryEntry(-1079868506, 4);
		public readonly RegistryEntry Entry206 = new RegistryEntry(793398990, 3);
		public readonly RegistryEntry Entry207 = new RegistryEntry(-1728547723, 3);
		public readonly RegistryEntry Entry208 = new RegistryEntry(-1711928327, 3);
		public readonly RegistryEntry Entry209 = new RegistryEntry(1555917194, 3);
		public readonly RegistryEntry Entry210 = new RegistryEntry(-1412382348, 3);
		public readonly RegistryEntry Entry211 = new RegistryEntry(-218116360, 4);
		public readonly RegistryEntry Entry212 = new RegistryEntry(2042284069, 3);
		public readonly RegistryEntry Entry213 = new RegistryEntry(950892742, 11);

		[Serializable]
		private sealed partial class SortComparers
		{
			/// <summary>
			/// SortComparers holds the shared comparer object for the registry's sort. The
			/// constructor does no work of its own.
			/// </summary>
			public SortComparers()
			{
			}

			/// <summary>
			/// One comparer instance is shared by every registry, and its CompareEntries method is
			/// the target of the cached delegate.
			/// </summary>
			public static readonly EntryRegistry.SortComparers Instance = new EntryRegistry.SortComparers();

			/// <summary>
			/// Null until GetSortedEntries first sorts; after that it keeps the delegate for later
			/// sorts. It is static, so registries that sort at the same time on different instances
			/// may each create a delegate, and either one is stored.
			/// </summary>
			public static Comparison<RegistryEntry> CachedComparison;
		}
	}
}
