using System;
using RightFaxDotNet;
using Xunit;

namespace RightFaxDotNet.Tests
{
    public class FaxStatusTests
    {
        private static readonly DateTime Stamp = new DateTime(2024, 5, 6, 10, 0, 0, DateTimeKind.Utc);

        private static FaxStatus.ERFaxStatus StatusAfter(string mask, int secondsLater, ref string owner)
        {
            FaxStatus.SetTimeouts(100, 1000);
            Fax fax = new Fax();
            FaxStatus.SetTimeStamp(fax, "inst1", 60, mask, Stamp);
            return FaxStatus.GetFaxStatus(fax, "inst2", ref owner, Stamp.AddSeconds(secondsLater));
        }

        [Fact]
        public void FetchedFaxMovesThroughConfirmTimeoutExpiryPendingAndExpired()
        {
            string owner = null;
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_FETCHED, StatusAfter(FaxStatus.TIMESTAMP_MASK_FETCHED, 30, ref owner));
            Assert.Equal("inst1", owner);
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_CONFIRMTIMEOUT, StatusAfter(FaxStatus.TIMESTAMP_MASK_FETCHED, 61, ref owner));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_EXPIRY_PENDING, StatusAfter(FaxStatus.TIMESTAMP_MASK_FETCHED, 200, ref owner));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_EXPIRED, StatusAfter(FaxStatus.TIMESTAMP_MASK_FETCHED, 1200, ref owner));
        }

        [Fact]
        public void DelayedAndReservedMarkersHaveTheirOwnTimeoutStates()
        {
            string owner = null;
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_DELAYED, StatusAfter(FaxStatus.TIMESTAMP_MASK_DELAYED, 10, ref owner));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_DELAYEDTIMEOUT, StatusAfter(FaxStatus.TIMESTAMP_MASK_DELAYED, 70, ref owner));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_RESERVED, StatusAfter(FaxStatus.TIMESTAMP_MASK_RESERVED, 10, ref owner));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_RESERVEDTIMEOUT, StatusAfter(FaxStatus.TIMESTAMP_MASK_RESERVED, 70, ref owner));
        }

        [Fact]
        public void EmptyForeignAndDeleteMarkedCommentsAndNullFax()
        {
            string owner = null;
            Fax fax = new Fax();
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_FREE, FaxStatus.GetFaxStatus(fax, "i", ref owner, Stamp));
            fax.Comments = "customer note";
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_FREE, FaxStatus.GetFaxStatus(fax, "i", ref owner, Stamp));
            FaxStatus.MarkToDelete(fax, "i");
            Assert.Equal("[i]KCFax:marked to delete", fax.Comments);
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_DELETE, FaxStatus.GetFaxStatus(fax, "i", ref owner, Stamp));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_NULL, FaxStatus.GetFaxStatus(null, "i", ref owner, Stamp));
        }

        [Fact]
        public void OlderCommentFormatIsFetchedUntilItsTimeoutThenExpired()
        {
            string owner = null;
            Fax fax = new Fax();
            fax.Comments = string.Format(FaxStatus.TIMESTAMP_MASK_FETCHED_COMAPI, "6/5/2024 10:00:00 ", 3600);
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_FETCHED, FaxStatus.GetFaxStatus(fax, "i", ref owner, new DateTime(2024, 5, 6, 10, 30, 0)));
            Assert.Equal(FaxStatus.ERFaxStatus.RFS_EXPIRED, FaxStatus.GetFaxStatus(fax, "i", ref owner, new DateTime(2024, 5, 6, 11, 30, 0)));
        }
    }
}
