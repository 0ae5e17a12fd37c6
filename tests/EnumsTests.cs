using System;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using Xunit;

namespace BlackListsNET.Tests
{
    public class EnumsTests
    {
        [Fact]
        public void DownloadTypeKeepsItsExplicitNumbers()
        {
            Assert.Equal(CLS_Enums_Info.DownloadType.LORVAVEX, (CLS_Enums_Info.DownloadType)1);
        }
    }
}
