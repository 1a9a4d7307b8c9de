using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// A FEATURE or INCREMENT line of a FlexNet activation file:
    /// "FEATURE name vendor version expiry count HOSTID=... SN=... START=... BORROW=hours ...".
    /// </summary>
    internal class LicenseLine
    {
        // A token may hold a quoted value with spaces, as NOTICE="Product name" does.
        private static readonly Regex TokenPattern = new Regex("(?:[^\\s\"]|\"[^\"]*\")+|\\S+");

        private readonly List<string> tokens;

        private LicenseLine(LicenseFile file, List<string> tokens)
        {
            File = file;
            this.tokens = tokens;
        }

        internal static LicenseLine Parse(LicenseFile file, string text)
        {
            List<string> tokens = TokenPattern.Matches(text).Cast<Match>().Select(m => m.Value).ToList();
            if (tokens.Count < 6 || !(IsKeyword(tokens[0], "FEATURE") || IsKeyword(tokens[0], "INCREMENT")))
                return null;
            return new LicenseLine(file, tokens);
        }

        internal LicenseFile File { get; private set; }
        internal string Name { get { return tokens[1]; } }
        internal string Vendor { get { return tokens[2]; } }
        internal string Version { get { return tokens[3]; } }
        internal string Expiry { get { return tokens[4]; } }

        /// <summary>The count; 0 for an uncounted (node-locked) activation.</summary>
        internal int Count
        {
            get
            {
                int count;
                return Int32.TryParse(tokens[5], NumberStyles.None, CultureInfo.InvariantCulture, out count) ? count : 0;
            }
            set { tokens[5] = value.ToString(CultureInfo.InvariantCulture); }
        }

        internal bool IsUncounted
        {
            get { return 0 == Count; }
        }

        internal string SerialNumber { get { return Attribute("SN"); } }
        internal string HostId { get { return Attribute("HOSTID"); } }
        internal string ProductName { get { return Attribute("NOTICE") ?? Name; } }
        internal string ProductVersion { get { return Attribute("VENDOR_STRING") ?? Version; } }

        internal DateTime? ExpiryDate
        {
            get { return IsKeyword(Expiry, "permanent") ? null : FeatureInfo.ParseExpiry(Expiry); }
        }

        internal DateTime? StartDate
        {
            get { return FeatureInfo.ParseExpiry(Attribute("START")); }
        }

        /// <summary>Longest borrow in hours: BORROW alone allows 168, BORROW=n allows n, none allows 0.</summary>
        internal uint MaxBorrowHours
        {
            get
            {
                if (tokens.Skip(6).Any(t => IsKeyword(t, "BORROW")))
                    return 168u;
                uint hours;
                return UInt32.TryParse(Attribute("BORROW"), out hours) ? hours : 0u;
            }
        }

        /// <summary>
        /// The host IDs the line is bound to: its HOSTID, or for a counted line the file's server.
        /// </summary>
        internal IEnumerable<string> HostIds
        {
            get
            {
                string hostId = HostId ?? (IsUncounted ? null : File.ServerHostId);
                if (null == hostId)
                    return new string[0];
                return hostId.Trim('(', ')').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        internal bool IsBoundTo(string hostId)
        {
            return HostIds.Any(h => String.Equals(h, hostId, StringComparison.OrdinalIgnoreCase));
        }

        internal bool IsBoundToAny(IEnumerable<string> hostIds)
        {
            return null != BoundHostId(hostIds);
        }

        /// <summary>
        /// The line's host ID that is one of the given ones (or ANY); null when there is none.
        /// </summary>
        internal string BoundHostId(IEnumerable<string> hostIds)
        {
            return HostIds.FirstOrDefault(h => IsKeyword(h, "ANY") || hostIds.Any(id => String.Equals(h, id, StringComparison.OrdinalIgnoreCase)));
        }

        internal bool SameAs(LicenseLine other)
        {
            return String.Equals(File.Path, other.File.Path, StringComparison.OrdinalIgnoreCase) && Text == other.Text;
        }

        internal string Text
        {
            get { return String.Join(" ", tokens); }
        }

        internal string Attribute(string name)
        {
            string prefix = name + "=";
            string token = tokens.Skip(6).FirstOrDefault(t => t.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
            return (null == token) ? null : token.Substring(prefix.Length).Trim('"');
        }

        private static bool IsKeyword(string token, string keyword)
        {
            return String.Equals(token, keyword, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A FlexNet activation file (*.lic): its FEATURE/INCREMENT lines and the rest (SERVER,
    /// VENDOR, comments), kept as written.
    /// </summary>
    internal class LicenseFile
    {
        internal const string Pattern = "*.lic";

        private readonly List<string> otherRecords = new List<string>();

        private LicenseFile(string path)
        {
            Path = path;
            Lines = new List<LicenseLine>();
        }

        internal string Path { get; private set; }
        internal List<LicenseLine> Lines { get; private set; }

        /// <summary>Host ID of the file's SERVER line, if any.</summary>
        internal string ServerHostId { get; private set; }

        internal static LicenseFile Read(string path)
        {
            LicenseFile file = new LicenseFile(path);
            StringBuilder record = new StringBuilder();
            foreach (string rawLine in System.IO.File.ReadAllLines(path).Concat(new[] { "" }))
            {
                string line = rawLine.TrimEnd();
                if (line.EndsWith("\\", StringComparison.Ordinal))
                {
                    record.Append(line, 0, line.Length - 1).Append(' ');
                    continue;
                }
                record.Append(line);
                file.Add(record.ToString());
                record.Clear();
            }
            return file;
        }

        /// <summary>
        /// Reads every activation file in the given folders; folders that do not exist are skipped.
        /// </summary>
        internal static List<LicenseFile> ReadAll(IEnumerable<string> folders)
        {
            return folders.Where(Directory.Exists)
                          .SelectMany(f => Directory.GetFiles(f, Pattern))
                          .Select(Read)
                          .ToList();
        }

        /// <summary>
        /// Writes the file back; a file left with no activation lines is deleted.
        /// </summary>
        internal void Save()
        {
            if (0 == Lines.Count)
                System.IO.File.Delete(Path);
            else
                System.IO.File.WriteAllLines(Path, otherRecords.Concat(Lines.Select(l => l.Text)));
        }

        private void Add(string record)
        {
            if (String.IsNullOrWhiteSpace(record))
                return;

            LicenseLine line = LicenseLine.Parse(this, record);
            if (null != line)
            {
                Lines.Add(line);
                return;
            }

            string[] tokens = record.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length >= 3 && String.Equals(tokens[0], "SERVER", StringComparison.OrdinalIgnoreCase))
                ServerHostId = tokens[2];
            otherRecords.Add(record);
        }
    }
}
