/*
 * Handles activation files and activation requests. It moves, copies and imports activation files,
 * passes CodeMeter transfers to the runtime, sends requests to the activation web service, and
 * builds the rehost and refresh lists of this computer's activations. FlexNet files are read
 * through LicenseFile and matched against flexNet.HostIds(). CodeMeter work goes to codeMeter,
 * whose refusals arrive as CodeMeterException and become error texts or null results in
 * CodeMeterError and CodeMeterData. Every web service request goes through CallService, which
 * pairs its name/value arguments and turns a refusal into its message. The list methods therefore
 * loop over all entries and collect errors. GetRefreshList builds on GetRehostList and,
 * optionally, on CanRefreshViaActivationWS.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Stubs;

namespace TorvaZa.SolviTo.FTACore
{
    public partial class ToolModel
    {
        /// <summary>
        /// Search pattern for the CodeMeter update files that GetLicenseFilesForThisComputer marks
        /// for import.
        /// </summary>
        private const string CodeMeterUpdatePattern = "*.WibuCmRaU";

        #region Activation files

        /// <summary>
        /// The activation files in a folder (not its subfolders) that are for this computer: a
        /// file only for this computer is moved, one also for others is copied, and CodeMeter
        /// update files are imported.
        /// </summary>
        public Dictionary<string, MoveStrategy> GetLicenseFilesForThisComputer(string path)
        {
            Dictionary<string, MoveStrategy> files = new Dictionary<string, MoveStrategy>();
            // An empty or missing path gives an empty result instead of throwing.
            if (String.IsNullOrEmpty(path) || !Directory.Exists(path))
                return files;

            // Fetched once and reused for every file and line.
            IList<string> hostIds = flexNet.HostIds();
            foreach (string fileSpec in Directory.GetFiles(path, LicenseFile.Pattern))
            {
                List<LicenseLine> lines;
                try
                {
                    lines = LicenseFile.Read(fileSpec).Lines;
                }
                catch (IOException ex)
                {
                    Tracer.TraceVerbose("Cannot read {0}: {1}", fileSpec, ex.Message);
                    // An unreadable file is skipped so one bad file does not stop the scan; only
                    // IOException is caught, so other failures still propagate.
                    continue;
                }

                // A file with no line for this computer is left out. If all its lines are for it,
                // the file is moved; if only some are, it is copied so the lines for other
                // computers stay behind. Lines bound to hosts A and B, with only A here, give
                // COPY_ACTIVATION.
                if (lines.Any(l => l.IsBoundToAny(hostIds)))
                    files[fileSpec] = lines.All(l => l.IsBoundToAny(hostIds)) ? MoveStrategy.MOVE_ACTIVATION : MoveStrategy.COPY_ACTIVATION;
            }

            // Every file matching the pattern is marked for import, with no content check.
            foreach (string fileSpec in Directory.GetFiles(path, CodeMeterUpdatePattern))
                files[fileSpec] = MoveStrategy.CODEMETER_UPDATE;

            return files;
        }

        /// <summary>
        /// True when each file is already in the activation folder with the same content.
        /// </summary>
        public bool DoAllFilesExistInActivationFolder(IEnumerable<string> files)
        {
            // Compares full content, so a same-named file with other bytes counts as missing; an
            // empty sequence gives true.
            return files.All(f =>
            {
                string target = Path.Combine(LocalActivationFolder, Path.GetFileName(f));
                // Both files are read whole into memory for the comparison.
                return File.Exists(target) && File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(f));
            });
        }

        public string MoveActivationFile(string fileName, string sourceFolder, string destinationFolder)
        {
            return Transfer(fileName, sourceFolder, destinationFolder, true);
        }

        public string CopyActivationFile(string fileName, string sourceFolder, string destinationFolder)
        {
            return Transfer(fileName, sourceFolder, destinationFolder, false);
        }

        /// <summary>
        /// Moves or copies an activation file. Onto a file of the same name and content nothing is
        /// written; onto one with other content the file is given a free name, so no activation is
        /// lost. Returns the file's path in the destination.
        /// </summary>
        private static string Transfer(string fileName, string sourceFolder, string destinationFolder, bool move)
        {
            string source = Path.Combine(sourceFolder, fileName);
            string target = Path.Combine(destinationFolder, fileName);
            // Creating an existing folder does nothing, so the destination may or may not exist
            // beforehand.
            Directory.CreateDirectory(destinationFolder);

            // Only a clash with different content leads to a new name; an identical target is kept
            // as it is.
            if (File.Exists(target) && !File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(source)))
            {
                string name = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);
                // Tries name_1, name_2 and so on until a name is free: lic.lic, with lic.lic and
                // lic_1.lic present, becomes lic_2.lic.
                for (int i = 1; File.Exists(target); i++)
                    target = Path.Combine(destinationFolder, String.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", name, i, extension));
            }

            // Still true unless the target already had equal content. In that case nothing is
            // copied, yet a move still deletes the source, since the same file is already in
            // place.
            if (!File.Exists(target))
                File.Copy(source, target);
            if (move)
                File.Delete(source);

            return target;
        }

        public void ImportCodeMeterUpdateFile(string folder, string fileName)
        {
            // Unlike ImportCmLicenseUpdate, a CodeMeterException is not caught here and reaches
            // the caller.
            codeMeter.Transfer("update import", null, File.ReadAllBytes(Path.Combine(folder, fileName)));
        }

        /// <summary>
        /// Writes a FlexNet activation file into the activation folder; returns an error text or null.
        /// </summary>
        public string WriteActivationFile(string fileName, byte[] data)
        {
            try
            {
                // Path.GetFileName drops any folder part of fileName, so the file always lands in
                // the activation folder, replacing one of the same name.
                File.WriteAllBytes(Path.Combine(LocalActivationFolder, Path.GetFileName(fileName)), data);
                // The local licence service is refreshed only after the write succeeded; a failure
                // of either step is returned as its message.
                flexNet.RefreshLocalService();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return null;
        }

        public IEnumerable<string> GetFnpActivationFilesAtPath(string path)
        {
            // Yields bare file names, not paths; a missing folder gives an empty list.
            return Directory.Exists(path) ? Directory.GetFiles(path, LicenseFile.Pattern).Select(Path.GetFileName).ToList() : new List<string>();
        }

        #endregion

        #region CodeMeter transfers

        public string ImportCmLicenseUpdate(byte[] data)
        {
            // Null means imported; otherwise the result is the runtime's message.
            return CodeMeterError("update import", null, data);
        }

        public string ImportCmLicenseTransferUpdate(byte[] data)
        {
            return CodeMeterError("licence transfer import", null, data);
        }

        public byte[] GetBorrowUpdate(FeatureInfoCm feature, BorrowParameters borrowParameters, byte[] borrowRequest)
        {
            // The request bytes go to the feature's source container; a refusal gives null.
            return CodeMeterData("borrow", feature.Source, borrowRequest);
        }

        public byte[] CreateBorrowReceipt(BindingCmBase container)
        {
            return CodeMeterData("borrow receipt", container, null);
        }

        public string ImportBorrowReceipt(FeatureInfoCm feature, byte[] receipt)
        {
            // A feature without a source container sends a null container to the runtime.
            return CodeMeterError("receipt import", (null == feature.Source) ? null : feature.Source.HostID, receipt);
        }

        public byte[] CreateReturnContext(FeatureInfoCm feature)
        {
            // Not wrapped, so a runtime exception reaches the caller.
            return codeMeter.ReturnContext((null == feature.Source) ? null : feature.Source.HostID);
        }

        /// <summary>
        /// The runtime's refusal is thrown, so that the caller shows it.
        /// </summary>
        public byte[] GetReturnUpdate(FeatureInfoCm feature, byte[] returnContext)
        {
            return codeMeter.Transfer("return", (null == feature.Source) ? null : feature.Source.HostID, returnContext);
        }

        public byte[] CreateReturnReceipt(FeatureInfoCm feature)
        {
            return CodeMeterData("return receipt", feature.Source, null);
        }

        /// <summary>
        /// Runs a transfer whose output is not needed and turns a refusal into its logged message;
        /// null means success.
        /// </summary>
        private string CodeMeterError(string operation, string container, byte[] data)
        {
            try
            {
                codeMeter.Transfer(operation, container, data);
            }
            catch (CodeMeterException ex)
            {
                Tracer.TraceVerbose(ex.Message);
                return ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Runs a transfer that yields data; a refusal is logged and gives null.
        /// </summary>
        private byte[] CodeMeterData(string operation, BindingInfo container, byte[] data)
        {
            try
            {
                return codeMeter.Transfer(operation, (null == container) ? null : container.HostID, data);
            }
            catch (CodeMeterException ex)
            {
                Tracer.TraceVerbose(ex.Message);
                return null;
            }
        }

        #endregion

        #region Activation web service

        public bool IsWSAvailable()
        {
            // The service object exists only when the constructor received a non-blank address.
            return null != webService;
        }

        /// <summary>
        /// Queries each request's serial number and product key.
        /// </summary>
        public void QueryActivationWS(ActRequestList requests)
        {
            foreach (ActRequest request in requests)
            {
                // The state records whether the query went through, and the error text is kept on
                // the request beside it.
                string error = CallService("query", "serial", request.serial, "productKey", request.productKey);
                request.success = (null == error) ? eActReqSuccess.success : eActReqSuccess.QueryFailure;
                request.queryErrorMessage = error;
            }
        }

        /// <summary>
        /// Retrieves the requested activations; returns the error texts (null when there are none).
        /// </summary>
        public List<string> RetrieveFromActivationWS(ActRequestList requests, BindingCollection importedBindings, ref List<string> activationFileList)
        {
            List<string> errors = new List<string>();
            // A null list is replaced with an empty one, so the caller always gets a list back
            // through the ref parameter.
            if (null == activationFileList)
                activationFileList = new List<string>();

            foreach (ActRequest request in requests)
            {
                string error = CallService("retrieve", "serial", request.serial, "productKey", request.productKey, "hostId", request.hostid,
                                           "quantity", request.numberRequest.ToString(CultureInfo.InvariantCulture));
                // Each request is tried on its own, and one failure does not stop the rest.
                request.success = (null == error) ? eActReqSuccess.retrieved : eActReqSuccess.Failure;
                // The acknowledge status carries the same error wrapped in a one-element array, or
                // null on success.
                request.acknowledgeStatus = new AcknowledgeStatus(null == error, (null == error) ? null : new[] { error });
                if (null != error)
                    errors.Add(error);
            }
            // Null, not an empty list, signals that every request succeeded.
            return errors.Any() ? errors : null;
        }

        /// <summary>
        /// Asks whether each activation can be refreshed; an answer of no, or a refusal, is the entry's error.
        /// </summary>
        public void CanRefreshViaActivationWS(RefreshList list)
        {
            // Each entry's Error is overwritten, with null where the service allows the refresh.
            foreach (RefreshInfo info in list)
                info.RehostInfo.Error = CallService("can refresh", "serial", info.RehostInfo.SerialNumber, "hostId", info.RehostInfo.HostID);
        }

        public string RefreshViaActivationWS(RefreshList list)
        {
            string result = null;
            foreach (RefreshInfo info in list)
            {
                string error = CallService("refresh", "serial", info.RehostInfo.SerialNumber, "hostId", info.RehostInfo.HostID, "code", info.RehostInfo.RehostCode);
                // Every entry is sent even after a failure; only the first error is returned.
                result = result ?? error;
            }
            return result;
        }

        public string RehostViaActivationWS(RehostList list)
        {
            string result = null;
            foreach (RehostInfo info in list)
            {
                info.Error = CallService("rehost", "serial", info.SerialNumber, "hostId", info.HostID, "code", info.RehostCode,
                                         "quantity", info.QuantityToRehost.ToString(CultureInfo.InvariantCulture));
                // Each entry keeps its own error, and the first one becomes the result.
                result = result ?? info.Error;
            }
            return result;
        }

        public string RehostReceiptViaActivationWS(IList<RehostReceipt> receipts)
        {
            string result = null;
            foreach (RehostReceipt receipt in receipts)
            {
                string error = CallService("rehost receipt", "serial", receipt.SerialNumber, "hostId", receipt.BindingInfo.HostID);
                // IsSent tells the caller which receipts the service accepted.
                receipt.IsSent = (null == error);
                result = result ?? error;
            }
            return result;
        }

        /// <summary>
        /// Sends one request to the web service; returns its error text, or null when it is done.
        /// </summary>
        private string CallService(string operation, params string[] namesAndValues)
        {
            // Without a service every request fails with the same text and never leaves the
            // process.
            if (null == webService)
                return CoreStrings.NoActivationService;

            Dictionary<string, string> values = new Dictionary<string, string>();
            // Arguments are read as name/value pairs: ("serial", "S1", "hostId", "H") gives
            // serial=S1 and hostId=H. A trailing name without a value is ignored, and a repeated
            // name keeps the later value.
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                values[namesAndValues[i]] = namesAndValues[i + 1];

            try
            {
                webService.Call(operation, values);
            }
            catch (ActivationServiceException ex)
            {
                // Only ActivationServiceException becomes an error text; any other exception
                // propagates to the caller.
                Tracer.TraceVerbose(ex.Message);
                return ex.Message;
            }
            return null;
        }

        #endregion

        #region Rehost and refresh lists

        /// <summary>
        /// This computer's activations: one entry per FlexNet activation line with a serial
        /// number, and one per CodeMeter licence. An uncounted line has the quantity 0.
        /// </summary>
        public RehostList GetRehostList()
        {
            RehostList list = new RehostList();
            IList<string> hostIds = flexNet.HostIds();
            // Upper-cased once and stamped on every entry as the computer name.
            string computer = Dns.GetHostName().ToUpperInvariant();
            // Reads the activation folder plus every local folder of the search path, ticked or
            // not.
            foreach (LicenseFile file in LicenseFile.ReadAll(RehostPath()))
            {
                // Lines without a serial number, or not bound to this computer, get no entry.
                foreach (LicenseLine line in file.Lines.Where(l => null != l.SerialNumber && l.IsBoundToAny(hostIds)))
                {
                    // The entry's host is the one of this computer's host IDs that the line is
                    // bound to.
                    string hostId = line.BoundHostId(hostIds);
                    RehostFnp info = new RehostFnp(line.SerialNumber, hostId, line.ProductName, line.Count, 0, ExpiryText(line.ExpiryDate), line.Version,
                                                   line.ProductVersion, 0u, "0", 0u, computer, null, true);
                    // Keeps the source line on the entry.
                    info.Line = line;
                    list.Add(info);
                }
            }

            // Borrowed licences and those lacking a serial number or source container are skipped;
            // the source container becomes the entry's host.
            foreach (FeatureInfoCm feature in ReadCodeMeterFeatures().OfType<FeatureInfoCm>().Where(f => !f.IsBorrowed && null != f.SerialNumber && null != f.Source))
            {
                list.Add(new RehostCm(feature.SerialNumber, feature.Source, feature.ProductName, (int)feature.AvailableCount, 0, ExpiryText(feature.ExpiryDate),
                                      feature.Version, feature.ProductVersion, 0u, "0", 0u, computer, null, true));
            }
            return list;
        }

        /// <summary>
        /// Entries read from another computer's transport file give back the quantity chosen there.
        /// </summary>
        public void AdjustUsedQuantiesForFNP(RehostList list)
        {
            // Only FlexNet entries with 0 < PartialQuantity < Quantity change: Quantity 5 with
            // PartialQuantity 2 calls AdjustQuantity(2), while 0 or 5 leaves the entry alone.
            foreach (RehostInfo info in list.Where(i => i.IsFlexNet && i.PartialQuantity > 0 && i.PartialQuantity < i.Quantity))
                info.AdjustQuantity(info.PartialQuantity);
        }

        /// <summary>
        /// The activations that expire, so can be refreshed (renewed).
        /// </summary>
        public RefreshList GetRefreshList(bool checkCanRefresh)
        {
            RefreshList list = new RefreshList();
            // Only entries with an expiry date are refreshable; those without one are dropped.
            list.Add(GetRehostList().Where(r => null != r.Expiration).Select(r => new RefreshInfo(r)));
            if (checkCanRefresh)
                CanRefreshViaActivationWS(list);
            return list;
        }

        public RefreshList GetImportedRefreshList(TransportFile transport)
        {
            return transport.RefreshList;
        }

        /// <summary>
        /// Groups the entries refreshed by one request: same serial number, host and product version.
        /// </summary>
        public IEnumerable<IGrouping<object, RefreshInfo>> GetSortedListOfRefreshableItems(RefreshList list, bool includeHidden)
        {
            // Sorting happens before grouping, so groups appear in order of their first product
            // name. The key joins serial number, host ID and product version with '|', giving
            // "S1|H1|2.0", and entries equal in all three share a group.
            return list.Where(r => includeHidden || r.DisplayOnRefreshable)
                       .OrderBy(r => r.RehostInfo.ProductName, StringComparer.CurrentCultureIgnoreCase)
                       .GroupBy(r => (object)String.Join("|", r.RehostInfo.SerialNumber, r.RehostInfo.HostID, r.RehostInfo.ProductVersion))
                       .ToList();
        }

        public RefreshList GetCMActivationsForThisSN(string serialNumber)
        {
            RefreshList list = new RefreshList();
            // Uses GetRefreshList without the service check, so the entries' errors are left
            // unset.
            list.Add(GetRefreshList(false).Where(r => r.RehostInfo.IsCodeMeter && r.RehostInfo.SerialNumber == serialNumber));
            return list;
        }

        private static string ExpiryText(DateTime? date)
        {
            // Culture-independent year-month-day text; null stands for no expiry.
            return (null == date) ? null : date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
