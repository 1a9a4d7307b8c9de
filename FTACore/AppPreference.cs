/*
 * Stores the program's settings as trimmed name=value lines in one text file and rereads that file
 * on every access, so nothing is cached between calls. Typed properties and get/set methods all go
 * through Get and Update. Get reads the whole file and takes the last line with the key, or a
 * default when there is none. Update rereads the file, lets a callback change the list of pairs
 * and writes every pair back. Set keeps one line per key, while auto-renewal notifications are
 * many lines under one shared key. A single lock serializes reads and rewrites within the process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// The program's preferences, kept as "name=value" lines in a plain file in the data folder.
    /// </summary>
    public class AppPreference : Singleton<AppPreference>
    {
        /// <summary>
        /// Key shared by every notification line; unlike the other keys it may occur many times,
        /// each value holding a serial number and a product name joined by '|'.
        /// </summary>
        private const string NotificationKey = "AutoRenewalNotification";
        /// <summary>
        /// Guards ReadLines and the read-modify-write in Update; the lock statement is reentrant,
        /// so Update can call ReadLines while it already holds the lock.
        /// </summary>
        private readonly object fileLock = new object();

        /// <summary>The preferences file; set by the model before the preferences are first read.</summary>
        internal static string FileName { get; set; }

        public AppPreference()
        {
        }

        #region Preferences

        /// <summary>Port of the CodeMeter network server and its WebAdmin.</summary>
        public int CMNetworkPort
        {
            // Parsed with the invariant culture; with no line for the key the default text is
            // parsed, giving 22352. A stored value that is not an integer makes Int32.Parse throw.
            get { return Int32.Parse(Get("CMNetworkPort", "22352"), CultureInfo.InvariantCulture); }
        }

        public bool RunCMNetworkServer
        {
            // Boolean.Parse accepts True or False in any case, with surrounding spaces; the setter
            // writes value.ToString(), so whatever is written here always parses back.
            get { return Boolean.Parse(Get("RunCMNetworkServer", "False")); }
            internal set { Set("RunCMNetworkServer", value.ToString()); }
        }

        /// <summary>CodeMeter licences are used before FlexNet ones.</summary>
        public bool FavorCM
        {
            get { return Boolean.Parse(Get("FavorCM", "False")); }
            internal set { Set("FavorCM", value.ToString()); }
        }

        public string SupportPhoneNumber
        {
            get { return Get("SupportPhoneNumber", ""); }
        }

        public bool GetAutoRenewalEnabled()
        {
            return Boolean.Parse(Get("AutoRenewalEnabled", "False"));
        }

        internal void SetAutoRenewalEnabled(bool enabled)
        {
            Set("AutoRenewalEnabled", enabled.ToString());
        }

        /// <summary>
        /// The period of the automatic renewal check.
        /// </summary>
        /// <param name="inMinutes">True for minutes, false for whole hours</param>
        public int GetPeriodicAutoRenewalTime(bool inMinutes)
        {
            // Always stored in minutes; the default is used when no line exists.
            int minutes = Int32.Parse(Get("PeriodicAutoRenewalMinutes", "1440"), CultureInfo.InvariantCulture);
            // Hours are computed by integer division and truncate: the default 1440 gives 24, and
            // a stored 90 gives 1.
            return inMinutes ? minutes : minutes / 60;
        }

        internal void SetPeriodicAutoRenewalTime(int minutes)
        {
            Set("PeriodicAutoRenewalMinutes", minutes.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Activations renewed automatically that the user has not yet been told of: serial number, product name.
        /// </summary>
        public List<string[]> GetAutoRenewalNotifications()
        {
            // Values are split at the first '|' only, so "S1|Prod|X" gives serial S1 and product
            // "Prod|X"; a value with no '|' yields one part and is dropped from the list.
            return ReadLines().Where(l => l.Key == NotificationKey).Select(l => l.Value.Split(new[] { '|' }, 2)).Where(v => 2 == v.Length).ToList();
        }

        internal void RemoveAutoRenewalNotification(string serialNumber)
        {
            // Compares the text before the first '|', so every notification line for that serial
            // number is removed; the file is rewritten even when nothing matched.
            Update(lines => lines.RemoveAll(l => l.Key == NotificationKey && l.Value.Split('|')[0] == serialNumber));
        }

        internal void DeleteAutoRenewalNotifications()
        {
            Update(lines => lines.RemoveAll(l => l.Key == NotificationKey));
        }

        #endregion

        #region File

        private string Get(string key, string defaultValue)
        {
            // LastOrDefault lets a later duplicate line win. A missing key yields the default
            // pair, whose Key is null, which is how an absent key is told apart from an empty
            // value.
            KeyValuePair<string, string> line = ReadLines().LastOrDefault(l => l.Key == key);
            return (null == line.Key) ? defaultValue : line.Value;
        }

        private void Set(string key, string value)
        {
            Update(lines =>
            {
                // Removing every earlier line of the key before appending leaves exactly one line
                // for it.
                lines.RemoveAll(l => l.Key == key);
                lines.Add(new KeyValuePair<string, string>(key, value));
            });
        }

        private void Update(Action<List<KeyValuePair<string, string>>> change)
        {
            lock (fileLock)
            {
                // The rewrite starts from the parsed pairs, so comment lines, lines without '='
                // and the original spacing are not written back.
                List<KeyValuePair<string, string>> lines = ReadLines();
                change(lines);
                // WriteAllLines creates or overwrites the whole file; holding the lock keeps
                // another thread's Update from interleaving its read and its write.
                File.WriteAllLines(FileName, lines.Select(l => l.Key + "=" + l.Value));
            }
        }

        private List<KeyValuePair<string, string>> ReadLines()
        {
            lock (fileLock)
            {
                // With no file name set or no file yet, every key reads as its default, and the
                // first Update creates the file.
                if (null == FileName || !File.Exists(FileName))
                    return new List<KeyValuePair<string, string>>();

                // A line counts only when it has '=' and does not start with '#' after leading
                // spaces. The name is the trimmed text before the first '=' and the value is the
                // trimmed rest, so " a = b=c " gives name a and value b=c.
                return File.ReadAllLines(FileName)
                           .Where(l => l.Contains('=') && !l.TrimStart().StartsWith("#", StringComparison.Ordinal))
                           .Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf('=')).Trim(), l.Substring(l.IndexOf('=') + 1).Trim()))
                           .ToList();
            }
        }

        #endregion
    }
}
