using System.Collections.Generic; using System.IO; using System; internal interface IRangeTester { bool TestRange(vbt range, ref int position); }
