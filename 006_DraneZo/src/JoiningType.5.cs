using System.Collections.Generic; using System; internal enum JoiningType : byte { NON_JOINING, RIGHT_JOINING, LEFT_JOINING, DUAL_JOINING, TRANSPARENT, JOIN_CAUSING }
