/*
 * Unit tests of the core types, with no harness and no UI: each test builds values directly and
 * asserts what their methods return. They cover the validation and comparison of search-path
 * entries, version and expiry ordering, and the merging and borrowability of FeatureInfo. They
 * also cover how bindings are classified by host ID and checked for duplicates, and a
 * write-then-read round trip of TransportFile. Only the transport-file tests touch the disk, each
 * under a unique temp name that a finally block removes. PathElementLocal.Default is static, so
 * the value one test sets stays set for the rest of the process.
 */
using System;
using System.IO;
using System.Linq;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// The rules the core types carry: search path entries, feature order and merging, dates,
    /// bindings and the transport file.
    /// </summary>
    public class CoreRulesTests
    {
        /// <summary>
        /// Each row shows one outcome. Null and blank input each get their own code, and a space is
        /// an illegal character. 70000 is above the largest port number, 65535. A port with nothing
        /// after @ names no computer, and the empty part between the two dots in a..b is too short.
        /// </summary>
        [Theory]
        [InlineData("27000@licserver", PathElement.ValidationError.Ok)]
        [InlineData("licserver.example.com", PathElement.ValidationError.Ok)]
        [InlineData(null, PathElement.ValidationError.Null)]
        [InlineData("  ", PathElement.ValidationError.None)]
        [InlineData("lic server", PathElement.ValidationError.IllegalCharacters)]
        [InlineData("70000@licserver", PathElement.ValidationError.IllegalPortNumber)]
        [InlineData("27000@", PathElement.ValidationError.NotRootedByComputer)]
        [InlineData("a..b", PathElement.ValidationError.PathElementTooShort)]
        public void ServerEntriesAreValidatedByTheirParts(string text, PathElement.ValidationError expected)
        {
            Assert.Equal(expected, new PathElementServer().Validate(text));
        }

        [Fact]
        public void ServerEntryLongerThanAllowedIsRejected()
        {
            // A single part of 64 characters is too long. The joined string is 70 × 3 + 69 dots =
            // 279 characters: each part is fine, but the whole is too long.
            Assert.Equal(PathElement.ValidationError.PathElementTooLong, new PathElementServer().Validate(new string('a', 64)));
            Assert.Equal(PathElement.ValidationError.OverallPathTooLong, new PathElementServer().Validate(String.Join(".", Enumerable.Repeat("abc", 70))));
        }

        [Fact]
        public void LocalEntriesMustBeRootedAndMatchByFolder()
        {
            PathElementLocal local = new PathElementLocal(Path.GetTempPath(), true);
            Assert.Equal(PathElement.ValidationError.NotRootedByComputer, local.Validate("relative/folder"));
            // Matching ignores the trailing separator: the temp folder, with its separators
            // trimmed and a / appended, counts as the same folder.
            Assert.True(local.EquivalentDestination(Path.GetTempPath().TrimEnd('/', '\\') + "/"));
            Assert.False(local.EquivalentDestination("/elsewhere"));
        }

        [Fact]
        public void PathListsCompareAndKnowWhenTheServiceMustRestart()
        {
            PathElementLocal.Default = "/srv/activations";
            PathList saved = new PathList { new PathElementLocal("/srv/activations", true), new PathElementServer("27000@a", true) };
            // Only the case of the host differs, and the lists still count as equivalent.
            PathList same = new PathList { new PathElementLocal("/srv/activations", true), new PathElementServer("27000@A", true) };
            PathList serverChanged = new PathList { new PathElementLocal("/srv/activations", true), new PathElementServer("27000@b", true) };
            PathList localAdded = new PathList { new PathElementLocal("/srv/activations", true), new PathElementLocal("/mnt/more", true) };

            Assert.True(saved.IsEquivalent(same));
            Assert.False(saved.IsEquivalent(serverChanged));
            // A changed server alone needs no restart, while an added local folder does.
            Assert.False(saved.WouldRequireServerRestart(serverChanged));
            Assert.True(saved.WouldRequireServerRestart(localAdded));
            // This is true for saved because its only local entry is the Default set above;
            // localAdded has a second folder.
            Assert.True(saved.IsLocalPathJustDefault());
            Assert.False(localAdded.IsLocalPathJustDefault());
        }

        [Fact]
        public void VersionsAndExpiriesCompareAsValuesNotText()
        {
            // As text, 10.0 would sort below 9.5; compared as numbers it is higher, and 2.0 equals
            // 2.
            Assert.True(FeatureInfo.CompareVersionStrings("10.0", "9.5") > 0);
            Assert.Equal(0, FeatureInfo.CompareVersionStrings("2.0", "2"));
            // permanent sorts after any date, and a date in a later year wins although its text
            // begins with a smaller day.
            Assert.True(FeatureInfo.CompareExpiryStrings("permanent", "31-dec-2030") > 0);
            Assert.True(FeatureInfo.CompareExpiryStrings("1-jan-2025", "31-dec-2024") > 0);
        }

        [Fact]
        public void FeaturesSortByProductThenHighestVersionFirst()
        {
            FeatureInfo a1 = new FeatureInfo { ProductName = "Alpha", FeatureName = "f", Version = "1.0" };
            FeatureInfo a2 = new FeatureInfo { ProductName = "Alpha", FeatureName = "f", Version = "2.0" };
            FeatureInfo b = new FeatureInfo { ProductName = "Beta", FeatureName = "a", Version = "9.0" };

            // Within one product and feature, the higher version comes first. Across products the
            // name decides, so Alpha 1.0 precedes Beta 9.0.
            Assert.True(a2.ComesBefore(a1, FeatureInfo.SortOrder.PID));
            Assert.True(a1.ComesBefore(b, FeatureInfo.SortOrder.PID));
            Assert.False(b.ComesBefore(a2, FeatureInfo.SortOrder.PID));
        }

        [Fact]
        public void CoalescingAddsCountsOfTheSameFeatureOnly()
        {
            FeatureInfo first = new FeatureInfo { FeatureName = "cad", Version = "1.0", Server = "s", AvailableCount = 2, TotalUseCount = 1, MaxBorrowHours = 24, BorrowContext = BorrowContext.BorrowFromServer };
            FeatureInfo second = new FeatureInfo { FeatureName = "CAD", Version = "1.0", Server = "s", AvailableCount = 3, MaxBorrowHours = 72, BorrowContext = BorrowContext.BorrowFromServer };
            FeatureInfo other = new FeatureInfo { FeatureName = "cad", Version = "2.0", Server = "s", AvailableCount = 5, BorrowContext = BorrowContext.BorrowFromServer };

            // The two feature names differ only in case and still merge. Available is 2 + 3 = 5,
            // use is 1 + 0 = 1, and the larger borrow limit, 72, is kept.
            FeatureInfo merged = first.Coalesce(second);
            Assert.Equal(5u, merged.AvailableCount);
            Assert.Equal(1u, merged.TotalUseCount);
            Assert.Equal(72u, merged.MaxBorrowHours);
            // A different version counts as a different feature, so nothing is merged.
            Assert.Null(first.Coalesce(other));

            // For borrowing, a higher version with an available count wins the row.
            Assert.Same(other, first.CoalesceForBorrow(other));
            // A lower version does not displace a higher one.
            Assert.Null(other.CoalesceForBorrow(first));
        }

        [Fact]
        public void ExpiryAndStartDecideWhetherAFeatureCanBeBorrowed()
        {
            FeatureInfo served = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.BorrowFromServer, AvailableCount = 2, MaxBorrowHours = 24 };
            Assert.True(served.IsBorrowable);

            FeatureInfo expiresToday = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.BorrowFromServer, AvailableCount = 2, MaxBorrowHours = 24, ExpiryDate = DateTime.Today };
            // An expiry date of today still counts as not expired; only a date a day earlier does.
            Assert.False(expiresToday.IsExpired);
            Assert.True(expiresToday.IsBorrowable);

            FeatureInfo expired = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.BorrowFromServer, AvailableCount = 2, MaxBorrowHours = 24, ExpiryDate = DateTime.Today.AddDays(-1) };
            Assert.True(expired.IsExpired);
            Assert.False(expired.IsBorrowable);

            FeatureInfo notStarted = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.BorrowFromServer, AvailableCount = 2, MaxBorrowHours = 24, StartDate = DateTime.Now.AddDays(2) };
            Assert.False(notStarted.IsBetweenStartAndEndDates);
            Assert.False(notStarted.IsBorrowable);

            // Two in use out of two available leaves nothing to lend.
            FeatureInfo allInUse = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.BorrowFromServer, AvailableCount = 2, TotalUseCount = 2, MaxBorrowHours = 24 };
            Assert.False(allInUse.IsBorrowable);

            // A node-locked feature is not borrowable, even with a unit free and a borrow limit
            // set.
            FeatureInfo nodeLocked = new FeatureInfo { FeatureName = "f", BorrowContext = BorrowContext.NodeLocked, AvailableCount = 1, MaxBorrowHours = 24 };
            Assert.False(nodeLocked.IsBorrowable);
        }

        [Theory]
        [InlineData("0019D1A2B3C4", BindingTypeCode.Local)]
        [InlineData("HOSTNAME=build7", BindingTypeCode.Local)]
        [InlineData("DISK_SERIAL_NUM=12ab34cd", BindingTypeCode.Local)]
        [InlineData("3-1234567", BindingTypeCode.CodeMeter)]
        [InlineData("not a host id", BindingTypeCode.Unknown)]
        public void HostIdTypesAreGuessedFromTheirForm(string text, BindingTypeCode expected)
        {
            Assert.Equal(expected, BindingInfo.GuessHostIDType(text));
        }

        [Fact]
        public void BindingsAreDuplicatesByHostIdWithinATechnology()
        {
            // The spaces around the host ID are expected to be ignored.
            BindingInfo flex = BindingInfo.Create(BindingTypeCode.Local, " HOSTNAME=build7 ", "", true);
            BindingInfo cm = BindingInfo.Create(BindingTypeCode.CodeMeterDongle, "3-1234567", "", true);

            Assert.True(flex.IsDuplicateOf("hostname=BUILD7"));
            // A bare host name matches the HOSTNAME= form, whatever its case.
            Assert.True(flex.IsDuplicateOf("build7"));
            // A dongle binding and a BindingTypeCode.CodeMeter binding with the same serial are
            // duplicates. The same serial as a Local binding is not, because it belongs to another
            // binding type.
            Assert.True(cm.IsDuplicateOf(BindingInfo.Create(BindingTypeCode.CodeMeter, "3-1234567", "", true)));
            Assert.False(cm.IsDuplicateOf(BindingInfo.Create(BindingTypeCode.Local, "3-1234567", "", true)));
            Assert.IsType<BindingCmBase>(cm);
            // The dongle binding is built as BindingCmBase and offers no AsFlexNet view.
            Assert.Null(cm.AsFlexNet);
        }

        [Fact]
        public void TransportFileReadsBackWhatWasWritten()
        {
            // A fresh GUID name keeps parallel or repeated runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                TransportFile written = new TransportFile(file);
                written.Bindings.Add(BindingInfo.Create(BindingTypeCode.CodeMeterDongle, "3-1234567", "lab", "CmStick", "OTHERPC", "UkVR"));
                // The update is written with type RehostData and is expected to read back as
                // Rehost.
                ContainerUpdate update = new ContainerUpdate("3-1234567", "CodeMeterDongle", "lab", "CmStick", ContainerUpdateType.RehostData);
                update.BorrowData = new byte[] { 1, 2, 3 };
                update.AddDetail("SN1", "Product", "1.0", "2024", 7u, "9", 8u, 2, new DateTime(2030, 1, 31));
                written.Add("OTHERPC", update);
                written.Add(new RehostFnp("SN2", "HOSTNAME=old", "Other", 1, 1, "2031-05-01", "2.0", "2025", 0u, "0", 0u, "OLDPC", null, true));
                written.Write();

                TransportFile read = new TransportFile(file);
                read.Read();

                BindingCmBase binding = Assert.IsType<BindingCmBase>(read.Bindings.EverythingEnumerator.Single());
                Assert.Equal("OTHERPC", binding.ComputerName);
                Assert.Equal("UkVR", binding.LicenseTransferRequest);
                Assert.Equal(file, binding.LoadedFromTransportFileName);

                // The lookup uses the computer name in lower case, so names are expected to match
                // whatever their case.
                ContainerUpdate readUpdate = read.GetContainerUpdates("otherpc").Single();
                Assert.Equal(ContainerUpdateType.Rehost, readUpdate.ContainerUpdateType);
                Assert.Equal(new byte[] { 1, 2, 3 }, readUpdate.BorrowData);
                ContainerUpdateDetail detail = readUpdate.Details.Single();
                Assert.Equal(2, detail.Quantity);
                Assert.Equal(new DateTime(2030, 1, 31), detail.Expiration);
                // Index 0 reaches the same update as the name lookup.
                Assert.Equal(readUpdate, read.GetContainerUpdateByIndex(0).Single());

                RehostInfo rehost = read.RehostList.Single();
                Assert.Equal("SN2", rehost.SerialNumber);
                Assert.True(rehost.IsImported);
                // The rehost's expiry, written as text, comes back as a DateTime.
                Assert.Equal(new DateTime(2031, 5, 1), rehost.Expiration);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TransportFileProblemsAreReportedNotThrown()
        {
            string missingFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "transport.xml");
            // A folder that does not exist and an empty path each give a message rather than null.
            Assert.False(String.IsNullOrEmpty(TransportFile.ValidateTransportFileAccess(missingFolder)));
            Assert.False(String.IsNullOrEmpty(TransportFile.ValidateTransportFileAccess("")));
            // A new file in an existing folder is accepted, which is shown by a null result.
            Assert.Null(TransportFile.ValidateTransportFileAccess(Path.Combine(Path.GetTempPath(), "new-transport.xml")));

            string notXml = Path.GetTempFileName();
            File.WriteAllText(notXml, "this is not a transport file");
            try
            {
                // Content that is not a transport file makes Read throw TransportFileException.
                Assert.Throws<TransportFileException>(() => new TransportFile(notXml).Read());
            }
            finally
            {
                File.Delete(notXml);
            }
        }
    }
}
