using System;
using MelteZo;
using Xunit;

namespace MelteZo.Tests
{
    /// <summary>
    /// The client-contact dialog is WPF, its stored procedures live in the KH database, which is
    /// not here, and Mono has no OLE DB (even OleDbParameter throws); what runs is the database
    /// object's lookup when no database is configured.
    /// </summary>
    public class ClientContactTests
    {
        [Fact]
        public void WithoutAConfiguredKHDatabaseThereIsNoDatabaseObject()
        {
            Assert.Throws<InvalidOperationException>(() => new GalvoNix.KHData());
            Assert.Null(Globals.KHD);
        }
    }
}
