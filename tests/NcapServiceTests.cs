/*
 * Calls every NcapService method with a session whose token is not the signed-in "gm" one, so the
 * backend refuses each request. Reads are expected to come back as empty collections rather than
 * null or an error, the grant as RequestSucceeded false, and nothing is recorded.
 */
using System;
using NeocronSuite.Core.AccountManagement;
using NeocronSuite.Core.ProductManagement;
using NeocronSuite.Core.Services;
using NeocronSuite.Core.SessionManagement;
using NeocronSuite.Plugins.NeocronActivityPoints.Services;
using Xunit;

namespace NeocronActivityPoints.Tests
{
    public class NcapServiceTests : SignedInBackend
    {
        [Fact]
        public void ARefusedRequestGivesAnEmptyResult()
        {
            var service = new NcapService();
            // RequestSucceeded is true here, so the refusal can only come from the token mismatch.
            var expired = new SessionDetails { Token = "expired", RequestSucceeded = true };

            Assert.Empty(service.GetCharactersByWorldId(expired, "1", "Retail"));
            Assert.Empty(service.GetProducts(expired));
            Assert.Empty(service.GetAccountData(expired, "Alpha", SearchAccountBy.CharacterName, "Retail"));
            Assert.Empty(service.GetAccountData(expired, "10", SearchAccountBy.AccountId));
            var request = new AddTransactionRequest { AccountIdentifier = "10", Amount = 5, ProductIdentifier = Guid.NewGuid() };
            Assert.False(service.GrantNcapPoints(expired, request).RequestSucceeded);
            Assert.Empty(NeocronBackend.ProductManagement.Transactions);
        }
    }
}
