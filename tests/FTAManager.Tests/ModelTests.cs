/*
 * Tests the ToolModel directly through a Scratch folder, with no wizard pages involved. It covers
 * which incoming activation files belong to this computer and how each one is moved, copied or
 * renamed. It also covers which folders the feature search reads, refusals from the borrow and
 * activation services, and deleting activations with rehost codes. ListFeatures turns the model's
 * asynchronous feature listing into a blocking call: it gathers every progress batch until the
 * completed event fires. The other tests reuse it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;
using Xunit;

namespace FTAManager.Tests
{
    /// <summary>
    /// The model's own rules and error paths: which activation files are this computer's, moving
    /// them, refusals of the hosts, and rehosting.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Worked example of five files. mine.lic, with only this host, is moved. shared.lic, which
        /// also holds another computer's line, is copied. other.lic, with only another computer, is
        /// not taken. The update file is taken as an update. sub/deeper.lic is not taken, so
        /// subfolders are not searched. That leaves three entries.
        /// </summary>
        [Fact]
        public void OnlyFilesForThisComputerAreTakenAndHowDependsOnTheirOtherLines()
        {
            using (Scratch scratch = new Scratch())
            {
                string incoming = Path.Combine(scratch.Folder, "incoming");
                string mine = scratch.Write(incoming, "mine.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                string shared = scratch.Write(incoming, "shared.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN2"), Scratch.Feature("cad", "HOSTNAME=otherpc", "SN3"));
                scratch.Write(incoming, "other.lic", Scratch.Feature("cad", "HOSTNAME=otherpc", "SN4"));
                // A file with this extension is classed by its extension as
                // MoveStrategy.CODEMETER_UPDATE, even though its content is not an activation
                // line.
                string update = scratch.Write(incoming, "dongle.WibuCmRaU", "update");
                scratch.Write(Path.Combine(incoming, "sub"), "deeper.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN5"));

                Dictionary<string, MoveStrategy> files = scratch.Model.GetLicenseFilesForThisComputer(incoming);

                Assert.Equal(3, files.Count);
                Assert.Equal(MoveStrategy.MOVE_ACTIVATION, files[mine]);
                Assert.Equal(MoveStrategy.COPY_ACTIVATION, files[shared]);
                Assert.Equal(MoveStrategy.CODEMETER_UPDATE, files[update]);
                // A folder that does not exist gives an empty dictionary rather than an error.
                Assert.Empty(scratch.Model.GetLicenseFilesForThisComputer(Path.Combine(scratch.Folder, "missing")));
            }
        }

        /// <summary>
        /// a.lic is identical in both folders. b.lic has the same name in both folders but
        /// different features and serials, which tests the two outcomes of moving onto an existing
        /// name.
        /// </summary>
        [Fact]
        public void MovingOntoAnExistingFileLosesNoActivation()
        {
            using (Scratch scratch = new Scratch())
            {
                string incoming = Path.Combine(scratch.Folder, "incoming");
                scratch.Write(scratch.Activations, "a.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                scratch.Write(incoming, "a.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                scratch.Write(scratch.Activations, "b.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN2"));
                scratch.Write(incoming, "b.lic", Scratch.Feature("cam", Scratch.ThisHost, "SN3"));

                // b.lic exists by name in the activation folder but with other content, and the
                // answer is false. A name match alone is therefore not enough.
                Assert.True(scratch.Model.DoAllFilesExistInActivationFolder(new[] { Path.Combine(incoming, "a.lic") }));
                Assert.False(scratch.Model.DoAllFilesExistInActivationFolder(new[] { Path.Combine(incoming, "a.lic"), Path.Combine(incoming, "b.lic") }));

                // The same file: nothing new is written, the incoming copy goes.
                string same = scratch.Model.MoveActivationFile("a.lic", incoming, scratch.Activations);
                Assert.Equal(Path.Combine(scratch.Activations, "a.lic"), same);
                Assert.False(File.Exists(Path.Combine(incoming, "a.lic")));

                // Another file of the same name is kept beside the first.
                string renamed = scratch.Model.MoveActivationFile("b.lic", incoming, scratch.Activations);
                Assert.Equal(Path.Combine(scratch.Activations, "b_1.lic"), renamed);
                Assert.Contains("SN2", File.ReadAllText(Path.Combine(scratch.Activations, "b.lic")));
                Assert.Contains("SN3", File.ReadAllText(renamed));
                Assert.False(File.Exists(Path.Combine(incoming, "b.lic")));
            }
        }

        /// <summary>
        /// Three folders each hold one feature. Only the activation folder and the local search
        /// path entry constructed with true are read, so cad and cam are found and cae is not.
        /// </summary>
        [Fact]
        public void FindSearchesTheActivationFolderAndOnlyTheTickedLocalFolders()
        {
            using (Scratch scratch = new Scratch())
            {
                string ticked = Path.Combine(scratch.Folder, "ticked"), unticked = Path.Combine(scratch.Folder, "unticked");
                scratch.Write(scratch.Activations, "a.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                scratch.Write(ticked, "b.lic", Scratch.Feature("cam", Scratch.ThisHost, "SN2"));
                scratch.Write(unticked, "c.lic", Scratch.Feature("cae", Scratch.ThisHost, "SN3"));
                // The search path is taken as a copy, extended, and then written back through the
                // model. Changing the copy alone would not reach the model.
                PathList searchPath = scratch.Model.GetSearchPathCopy();
                searchPath.Add(new PathElementLocal(ticked, true));
                searchPath.Add(new PathElementLocal(unticked, false));
                scratch.Model.WriteSearchPath(searchPath);

                // The names are sorted before comparing, because the listing order is not
                // asserted.
                Assert.Equal(new[] { "cad", "cam" }, ListFeatures(scratch.Model).Select(f => f.FeatureName).OrderBy(n => n).ToArray());
            }
        }

        /// <summary>
        /// A container licence with borrowHours is borrowable. Borrowing it for 24 hours is
        /// refused, and the refusal arrives as the Error on that feature's completion event.
        /// </summary>
        [Fact]
        public void ARefusedBorrowIsTheFeaturesError()
        {
            using (Scratch scratch = new Scratch())
            {
                scratch.Containers("<Container serial=\"3-1000001\" type=\"CustomerContainer\"><License feature=\"cad\" product=\"CAD\" serialNumber=\"S1\" quantity=\"2\" borrowHours=\"48\" /></Container>");
                FeatureInfo feature = ListFeatures(scratch.Model).Single();
                Assert.True(feature.IsBorrowable);

                // The handlers run on the model's thread. completed is read only after
                // BorrowListCompleted has set done, and done waits at most ten seconds.
                List<BorrowEventArgs> completed = new List<BorrowEventArgs>();
                ManualResetEvent done = new ManualResetEvent(false);
                scratch.Model.BorrowCompleted += (s, e) => completed.Add(e);
                scratch.Model.BorrowListCompleted += (s, e) => done.Set();

                // One BorrowCompleted is expected for each feature in the list, followed by a
                // single BorrowListCompleted.
                scratch.Model.BorrowListAsync(new List<FeatureInfo> { feature }, new BorrowParameters(TimeSpan.FromHours(24)));

                Assert.True(done.WaitOne(10000));
                BorrowEventArgs result = completed.Single();
                Assert.Equal("cad", result.FeatureName);
                Assert.Equal(feature.KeyForBorrow, result.KeyForBorrow);
                Assert.Contains("refused", result.Error.Message);
            }
        }

        [Fact]
        public void ARefusedQueryGivesEachRequestItsMessage()
        {
            using (Scratch scratch = new Scratch())
            {
                // Two requests are sent in one query. The first starts with an empty message set
                // explicitly and the second with its default, and each must end up with its own
                // refusal message.
                ActRequestList requests = new ActRequestList { new ActRequest { serial = "ABCDE12345", productKey = "AAAAA-BBBBB" }, new ActRequest { serial = "FGHIJ67890", productKey = "CCCCC-DDDDD" } };
                requests[0].queryErrorMessage = String.Empty;

                scratch.Model.QueryActivationWS(requests);

                Assert.All(requests, r => Assert.Equal(eActReqSuccess.QueryFailure, r.success));
                Assert.All(requests, r => Assert.Contains("refused", r.queryErrorMessage));
            }

            // Here Scratch is built with null, so the web service is not available. The query
            // still leaves a non-empty message on the request instead of leaving it blank.
            using (Scratch offline = new Scratch(null))
            {
                ActRequestList requests = new ActRequestList { new ActRequest { serial = "ABCDE12345", productKey = "AAAAA-BBBBB" } };
                offline.Model.QueryActivationWS(requests);
                Assert.False(offline.Model.IsWSAvailable());
                Assert.False(String.IsNullOrEmpty(requests[0].queryErrorMessage));
            }
        }

        /// <summary>
        /// The test writes an uncounted single activation and a counted one of quantity 5. It
        /// deletes the first with a code, rehosts two of the second's five seats, and then deletes
        /// the first again.
        /// </summary>
        [Fact]
        public void RehostingDeletesTheActivationAndProvesItWithACode()
        {
            using (Scratch scratch = new Scratch())
            {
                scratch.Write(scratch.Activations, "one.lic", Scratch.Feature("cad", Scratch.ThisHost, "SN1"));
                scratch.Write(scratch.Activations, "counted.lic", "SERVER this_host ANY 27000", Scratch.Feature("cam", Scratch.ThisHost, "SN2", "5"));

                RehostList list = scratch.Model.GetRehostList();
                RehostInfo single = list.Single(r => r.SerialNumber == "SN1");
                RehostInfo counted = list.Single(r => r.SerialNumber == "SN2");
                // The single activation reports quantity 0, and the counted one reports the 5
                // given in its feature line.
                Assert.Equal(0, single.Quantity);
                Assert.Equal(5, counted.Quantity);

                // Deletion comes before code generation. After both, there is no error, the entry
                // is marked deleted, and one.lic is gone because its only line was removed.
                single.DeleteFromActivationFiles(scratch.Model.RehostPath());
                single.GenerateRehostCode();
                Assert.Null(single.Error);
                Assert.True(single.IsDeleted);
                Assert.False(File.Exists(Path.Combine(scratch.Activations, "one.lic")));
                // The code is five groups of five characters, drawn from digits and the letters A
                // to Y, joined by hyphens.
                Assert.Matches("^([0-9A-Y]{5}-){4}[0-9A-Y]{5}$", single.RehostCode);

                // A partial rehost lowers the count; the code depends on what was given back.
                counted.PartialQuantity = 2;
                counted.DeleteFromActivationFiles(scratch.Model.RehostPath());
                counted.GenerateRehostCode();
                Assert.Contains(" 3 HOSTID=", File.ReadAllText(Path.Combine(scratch.Activations, "counted.lic")));
                Assert.NotEqual(single.RehostCode, counted.RehostCode);

                // Deleting again finds nothing, which is the entry's error.
                RehostInfo gone = new RehostFnp("SN1", Scratch.ThisHost, "", 0, 0, "", "", "", "", false);
                gone.DeleteFromActivationFiles(scratch.Model.RehostPath());
                Assert.False(String.IsNullOrEmpty(gone.Error));
                Assert.False(gone.IsDeleted);
            }
        }

        /// <summary>Lists the features and waits for the listing to end.</summary>
        internal static List<FeatureInfo> ListFeatures(ToolModel model)
        {
            List<FeatureInfo> features = new List<FeatureInfo>();
            ManualResetEvent done = new ManualResetEvent(false);
            EventHandler<FeatureEventArgs> progress = (s, e) => features.AddRange(e.Features);
            EventHandler<RefreshFeatureListCompletedEventArgs> completed = (s, e) => done.Set();
            model.RefreshFeatureListProgressChanged += progress;
            model.RefreshFeatureListCompleted += completed;
            // Started where there is no synchronization context (xunit's posts to the thread pool),
            // so the model raises its events in order on its own thread.
            Assert.True(System.Threading.Tasks.Task.Run(() => model.RefreshFeatureListAsync()).Result);
            Assert.True(done.WaitOne(10000));
            model.RefreshFeatureListProgressChanged -= progress;
            model.RefreshFeatureListCompleted -= completed;
            return features;
        }
    }
}
