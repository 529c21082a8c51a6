/*
 * Tests the caches and conversions used when importing a legacy database, without a database.
 * Nested subclasses override LookupItem so every lookup is counted and gets a predictable ID. The
 * cache tests then check case-insensitive keys, secondary keys, refused items and empty keys
 * through InsertGetItem and GetByKey. The remaining tests feed single legacy records into PM90Job,
 * PM80Server, PM80Project, PM80User, PM80PrintQueue and PMP8ImportSettings and check the value
 * each derives. Examples are job state, cost method, licence features, password hashes,
 * culture-independent costs and whether an upgrade is allowed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrintManager.Common;
using PrintManager.Net35.PMP8Import;
using Xunit;

namespace PrintManager.Tests
{
    public class LegacyImportTests
    {
        /// <summary>
        /// The domain cache with its database lookup replaced: each new domain gets the next ID,
        /// except names listed in Unstored, which keep DatabaseID 0.
        /// </summary>
        class Domains : ImportDomains
        {
            /// <summary>
            /// Each FQDN handed to the lookup is appended in order, so Count is the number of
            /// lookups the cache made and the tests use it to prove an item was cached.
            /// </summary>
            public readonly List<string> Lookups = new List<string>();
            public readonly HashSet<string> Unstored = new HashSet<string>();

            /// <summary>
            /// Passes null to the base constructor; the lookup override below answers without it.
            /// </summary>
            public Domains() : base(null) { }

            protected override PM80Domain LookupItem(PM80Domain dom)
            {
                Lookups.Add(dom.FQDN);
                // IDs follow the running lookup count, including refused lookups. Example: a first
                // lookup of an Unstored name gets 0; after Unstored is cleared, the same name's
                // second lookup gets 2, as the refusal test checks.
                dom.DomainID = Unstored.Contains(dom.FQDN) ? 0 : Lookups.Count;
                return dom;
            }
        }

        /// <summary>
        /// The server cache with its database lookup replaced; it keeps the base rule that an empty
        /// key is refused.
        /// </summary>
        class Servers : ImportServers
        {
            public int LookupCount;

            public Servers() : base(null) { }

            protected override PM80Server LookupItem(PM80Server server)
            {
                // The pre-increment makes the first server's ServiceID 1, so no server ever gets
                // 0.
                server.ServiceID = ++LookupCount;
                return server;
            }
        }

        /// <summary>A domain whose identifier is empty, as an item may have where empty keys are allowed.</summary>
        class Unnamed : PM80Domain
        {
            public Unnamed(string fqdn) : base(fqdn) { }

            /// <summary>
            /// Every Unnamed item reports the same empty identifier whatever FQDN it was built
            /// with.
            /// </summary>
            public override string Identifier => "";
        }

        [Fact]
        public void ACachedItemIsLookedUpOnceWhateverTheCaseOfItsKey()
        {
            var domains = new Domains();

            var first = domains.InsertGetItem(new PM80Domain("Corp.Example.com"));
            var again = domains.InsertGetItem(new PM80Domain("CORP.EXAMPLE.COM"));

            // The upper-case FQDN finds the first item, so keys compare without case.
            Assert.Same(first, again);
            Assert.Single(domains.Lookups);
            // A third spelling of the name still yields the ID 1 that the single lookup assigned.
            Assert.Equal(1, domains.GetDatabaseID(new PM80Domain("corp.example.com")));
        }

        [Fact]
        public void SecondaryKeysFindTheItemAndTheLastItemToClaimOneWins()
        {
            var domains = new Domains();
            var example = domains.InsertGetItem(new PM80Domain("corp.example.com"));
            // The first label of the FQDN, "corp", is a second key for the item, and it too
            // ignores case.
            Assert.Same(example, domains.GetByKey("CORP"));

            var other = domains.InsertGetItem(new PM80Domain("corp.other.org"));
            // After corp.other.org is inserted, the shared label points at the newer item; the
            // older one stays reachable by its full FQDN.
            Assert.Same(other, domains.GetByKey("corp"));
            Assert.Same(example, domains.GetByKey("corp.example.com"));

            // Keys: two FQDNs and one shared NetBIOS name; items: two distinct database IDs.
            Assert.Equal(3, domains.Count);
            Assert.Equal(2, domains.DistinctCount);

            // A new item whose identifier is already another item's secondary key is not looked up.
            Assert.Same(other, domains.InsertGetItem(new PM80Domain("corp")));
            Assert.Equal(2, domains.Lookups.Count);
        }

        [Fact]
        public void AnItemLeftWithoutDatabaseIDIsRefusedAndNotCached()
        {
            var domains = new Domains();
            domains.Unstored.Add("lost.example.com");

            // Assert.Throws matches the exact type, so this passes only when the cache throws
            // System.Exception itself, not a subclass.
            Assert.Throws<Exception>(() => domains.InsertGetItem(new PM80Domain("lost.example.com")));
            // Neither the FQDN nor its "lost" label is left in the cache after the refusal, so a
            // later insert does a fresh lookup.
            Assert.Null(domains.GetByKey("lost.example.com"));
            Assert.Null(domains.GetByKey("lost"));

            domains.Unstored.Clear();
            Assert.Equal(2, domains.InsertGetItem(new PM80Domain("lost.example.com")).DatabaseID);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void AnEmptyKeyFindsTheWorkgroupDomainButIsRefusedForServers(string key)
        {
            var domains = new Domains();
            // The "*PMP" name becomes the built-in workgroup domain. The assertions below show it
            // is what null and empty keys find, and that ADDomains leaves it out.
            var workgroup = domains.InsertGetItem(new PM80Domain("*PMP"));
            domains.InsertGetItem(new PM80Domain("corp.example.com"));

            Assert.True(workgroup.IsBuiltin);
            Assert.Same(workgroup, domains.GetByKey(key));
            Assert.Same(workgroup, domains.GetWorkGroupDomain());
            Assert.Equal(new[] { "corp.example.com" }, domains.ADDomains.Select(d => d.FQDN));

            // The same null or empty key makes the server cache throw ArgumentException, again
            // matched by exact type.
            Assert.Throws<ArgumentException>(() => new Servers().GetByKey(key));
        }

        [Fact]
        public void ASecondItemWithAnEmptyIdentifierFindsTheFirst()
        {
            var domains = new Domains();
            var first = domains.InsertGetItem(new Unnamed("a.example.com"));

            // The second item's different FQDN does not matter: its empty identifier already finds
            // the first item, so no second lookup is made.
            Assert.Same(first, domains.InsertGetItem(new Unnamed("b.example.com")));
            Assert.Same(first, domains.GetByKey(""));
            Assert.Single(domains.Lookups);
        }

        [Fact]
        public void AServerIsKnownByTheLastPartOfItsNameAndByItsFullName()
        {
            var servers = new Servers();

            // The server is cached both under its full name and under the part after the leading
            // backslashes. Both keys compare without case.
            var server = servers.InsertGetItem(new PM80Server { ServerName = @"\\PRINT01" });

            // "Print01" matches the stored part after the backslashes, so this returns the cached
            // server and LookupCount stays 1.
            Assert.Same(server, servers.InsertGetItem(new PM80Server { ServerName = "Print01" }));
            Assert.Same(server, servers.GetByKey(@"\\print01"));
            Assert.Equal(1, servers.LookupCount);
        }

        /// <summary>
        /// Fixes pages and copies at 2 and 1 and defaults the type to Print, so each test varies
        /// only the state, type or charge method under test.
        /// </summary>
        static PM80JobLogEntry Entry(PM80JobLogEntry.JobStates state, PM80JobLogEntry.JobTypes type = PM80JobLogEntry.JobTypes.Print)
        {
            return new PM80JobLogEntry { PMPJobState = state, JobType = type, Pages = 2, Copies = 1 };
        }

        /// <summary>
        /// Several legacy states share one result: VerifyPending and BadPassword become Pending,
        /// and Error, NoUser and Pause become Unknown.
        /// </summary>
        [Theory]
        [InlineData(PM80JobLogEntry.JobStates.Print, JobState.Printed)]
        [InlineData(PM80JobLogEntry.JobStates.Pending, JobState.Pending)]
        [InlineData(PM80JobLogEntry.JobStates.VerifyPending, JobState.Pending)]
        [InlineData(PM80JobLogEntry.JobStates.BadPassword, JobState.Pending)]
        [InlineData(PM80JobLogEntry.JobStates.Expired, JobState.Expired)]
        [InlineData(PM80JobLogEntry.JobStates.HeldForWebRelease, JobState.HoldForWebRelease)]
        [InlineData(PM80JobLogEntry.JobStates.UserDelete, JobState.Deleted)]
        [InlineData(PM80JobLogEntry.JobStates.Error, JobState.Unknown)]
        [InlineData(PM80JobLogEntry.JobStates.NoUser, JobState.Unknown)]
        [InlineData(PM80JobLogEntry.JobStates.Pause, JobState.Unknown)]
        public void ALegacyJobStateBecomesAJobState(PM80JobLogEntry.JobStates legacy, JobState expected)
        {
            var job = new PM90Job(Entry(legacy));

            Assert.Equal(expected, job.State);
            // For every state in the table the job type stays Print; only WalkupCopy changes the
            // type, as the next test shows.
            Assert.Equal(JobType.Print, job.JobType);
        }

        [Fact]
        public void AWalkupCopyIsPrintedAsACopyWhateverItsType()
        {
            // The Scan type is ignored here: the WalkupCopy state alone makes the job a printed
            // Copy.
            var job = new PM90Job(Entry(PM80JobLogEntry.JobStates.WalkupCopy, PM80JobLogEntry.JobTypes.Scan));

            Assert.Equal(JobState.Printed, job.State);
            Assert.Equal(JobType.Copy, job.JobType);
        }

        /// <summary>
        /// UseDefault_Unknown falls back to PerPage, the same result as an explicit PerPage.
        /// </summary>
        [Theory]
        [InlineData(PM80JobLogEntry.ChargeMethods.UseDefault_Unknown, PrinterCostSettings.PerPage)]
        [InlineData(PM80JobLogEntry.ChargeMethods.PerPage, PrinterCostSettings.PerPage)]
        [InlineData(PM80JobLogEntry.ChargeMethods.PerLength, PrinterCostSettings.Length)]
        [InlineData(PM80JobLogEntry.ChargeMethods.PerArea, PrinterCostSettings.Area)]
        [InlineData(PM80JobLogEntry.ChargeMethods.DesignJet, PrinterCostSettings.InkUsage)]
        public void ALegacyChargeMethodBecomesACostMethod(PM80JobLogEntry.ChargeMethods legacy, PrinterCostSettings expected)
        {
            var entry = Entry(PM80JobLogEntry.JobStates.Print);
            entry.ChargeMethod = legacy;

            Assert.Equal(expected, new PM90Job(entry).CostMethod);
        }

        [Theory]
        // The eighth token is the feature mask in hex; FullStandard is always added.
        [InlineData("License OK 1 2 3 4 5 1C", PM80Server.ServerLicenseFeatures.ClientBilling | PM80Server.ServerLicenseFeatures.WebAdvantage
            | PM80Server.ServerLicenseFeatures.Cluster | PM80Server.ServerLicenseFeatures.FullStandard, true)]
        [InlineData("ok 0 0 0 0 0 0 1", PM80Server.ServerLicenseFeatures.Trial | PM80Server.ServerLicenseFeatures.FullStandard, false)]
        // A licensed status without a readable mask counts as a basic server.
        [InlineData("License OK", PM80Server.ServerLicenseFeatures.FullStandard, false)]
        [InlineData("License OK 1 2 3 4 5 zz", PM80Server.ServerLicenseFeatures.FullStandard, false)]
        // Without "ok" the server has no features at all.
        [InlineData("Expired 1 2 3 4 5 6 1C", (PM80Server.ServerLicenseFeatures)0, false)]
        [InlineData(null, (PM80Server.ServerLicenseFeatures)0, false)]
        public void TheServerLicenceStatusGivesItsFeatures(string status, PM80Server.ServerLicenseFeatures expected, bool cluster)
        {
            var server = new PM80Server { ServerName = "print01", LicenseStatus = status };

            Assert.Equal(expected, server.Features);
            Assert.Equal(cluster, server.IsCluster);
        }

        [Fact]
        public void AProjectPasswordIsStoredAsAnMD5HashThatVerifies()
        {
            // The plain text goes into ProjectPassword, and Password returns the stored hash of
            // it.
            var project = new PM80Project("Research", null, true) { ProjectPassword = "s3cret" };

            string hash = project.Password;

            // Reading Password twice gives the same text, so comparing a stored hash against a
            // fresh read is stable.
            Assert.Equal(hash, project.Password);
            Assert.StartsWith("{PMH_MD5}", hash);
            Assert.DoesNotContain("s3cret", hash);
            Assert.True(new PrintManager.Net35.PMPSecurityV2().VerifyPassword(hash, "s3cret"));
            // Changing only the letter case of the password fails verification, so the check is
            // case-sensitive.
            Assert.False(new PrintManager.Net35.PMPSecurityV2().VerifyPassword(hash, "S3cret"));
        }

        [Theory]
        // With the database signature the hash needs it to verify; without one it is plain salted SHA-1.
        [InlineData("signature", "{PMH_1_DBE}")]
        [InlineData(null, "{PMH_1}")]
        public void AUserPasswordIsHashedWithTheDatabaseSignatureWhenThereIsOne(string entropy, string prefix)
        {
            var user = new PM80User("corp.example.com", "alice", true) { Password = "pa55" };

            // The signature is passed at hashing time and again to VerifyPassword; the hash
            // verifies only with the same value.
            string hash = user.GetEncryptedPassword(entropy);

            // The same password and signature give the same hash text on a second call.
            Assert.Equal(hash, user.GetEncryptedPassword(entropy));
            Assert.StartsWith(prefix, hash);
            Assert.True(new PrintManager.Net35.PMPSecurityV2().VerifyPassword(hash, "pa55", null, entropy));
            Assert.False(new PrintManager.Net35.PMPSecurityV2().VerifyPassword(hash, "pa55x", null, entropy));
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]
        public void PageCostOverridesAreReadWithADecimalPointWhateverTheCulture(string culture)
        {
            var saved = CultureInfo.CurrentCulture;
            // CurrentCulture is per-thread; "de-DE" uses a comma as its decimal separator. The
            // finally block restores the saved culture so later tests on this thread are
            // unaffected.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                var queue = new PM80PrintQueue
                {
                    CostSettings = (int)PM80PrintQueue.LegacyCostSettings.CostPerPageSize,
                    PaperCostOverride = "A4=0.10,0.50"
                };

                var a4 = Assert.Single(queue.PageCostOverrides);
                Assert.Equal("A4", a4.Name);
                Assert.Equal(0.10, a4.GreyscaleCost);
                Assert.Equal(0.50, a4.ColorCost);
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Theory]
        [InlineData(8012, true, false, false)]
        [InlineData(8013, true, false, true)]
        [InlineData(8899, true, false, true)]
        // 8900 to 8999 is the OEM line, which needs 8918.
        [InlineData(8900, true, true, false)]
        [InlineData(8917, true, true, false)]
        [InlineData(8918, true, true, true)]
        [InlineData(8999, true, true, true)]
        [InlineData(9000, true, false, true)]
        // An unreadable database is never upgradable.
        [InlineData(8013, false, false, false)]
        [InlineData(8918, false, true, false)]
        public void TheLegacyDatabaseVersionDecidesTheUpgrade(int version, bool readable, bool oem, bool upgradable)
        {
            var settings = new PMP8ImportSettings { DatabaseVersion = version, IsReadable = readable };

            Assert.Equal(oem, settings.IsLorrobexOEM);
            Assert.Equal(upgradable, settings.IsUpgradable);
        }
    }
}
