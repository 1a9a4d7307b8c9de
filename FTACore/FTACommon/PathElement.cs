using System;
using System.IO;
using System.Linq;
using System.Net;

namespace TorvaZa.SolviTo.FTACommon
{
    /// <summary>
    /// One entry of the activation search path: a licence server (port@host or a host name)
    /// or a local activation folder.
    /// </summary>
    public abstract class PathElement
    {
        #region Constants

        /// <summary>Longest host name label or folder name allowed.</summary>
        public const int MaxElementLength = 63;

        /// <summary>Longest entry allowed.</summary>
        public const int MaxPathLength = 255;

        #endregion

        /// <summary>
        /// Result of validating the text of an entry.
        /// </summary>
        public enum ValidationError
        {
            Ok,
            None,
            Null,
            IllegalCharacters,
            IllegalPortNumber,
            OverallPathTooLong,
            OverallPathTooShort,
            PathElementTooLong,
            PathElementTooShort,
            NotRootedByComputer
        }

        private string text = String.Empty;

        protected PathElement()
        {
        }

        protected PathElement(string text, bool selected)
        {
            this.text = text ?? String.Empty;
            Selected = selected;
        }

        /// <summary>
        /// Text of the entry as the user sees it.
        /// </summary>
        public virtual string Text
        {
            get { return text; }
            set { text = value ?? String.Empty; }
        }

        /// <summary>
        /// True when the entry is searched for activations.
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// True for the local activation folder that is always searched.
        /// </summary>
        public virtual bool IsLocalDefault
        {
            get { return false; }
        }

        /// <summary>
        /// True when the entry names a licence server on this computer.
        /// </summary>
        public virtual bool IsLocalServer()
        {
            return false;
        }

        /// <summary>
        /// True when otherPath names the same place as this entry.
        /// </summary>
        public virtual bool EquivalentDestination(string otherPath)
        {
            return String.Equals(Normalize(Text), Normalize(otherPath), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when other names the same place as this entry.
        /// </summary>
        public bool EquivalentDestination(PathElement other)
        {
            return (null != other) && EquivalentDestination(other.Text);
        }

        /// <summary>
        /// Checks text as the text of this kind of entry.
        /// </summary>
        public abstract ValidationError Validate(string text);

        protected virtual string Normalize(string path)
        {
            return (path ?? String.Empty).Trim();
        }
    }

    /// <summary>
    /// A licence server entry: "port@host", "@host" or "host".
    /// </summary>
    public class PathElementServer : PathElement
    {
        public PathElementServer()
        {
        }

        public PathElementServer(string text, bool selected)
            : base(text, selected)
        {
        }

        /// <summary>
        /// Host part of the entry, without the port.
        /// </summary>
        public string Host
        {
            get
            {
                int at = Text.IndexOf('@');
                return (at < 0) ? Text.Trim() : Text.Substring(at + 1).Trim();
            }
        }

        public override bool IsLocalServer()
        {
            string host = Host;
            if (String.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
                String.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            IPAddress address;
            return IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address);
        }

        public override ValidationError Validate(string text)
        {
            if (null == text)
                return ValidationError.Null;

            text = text.Trim();
            if (0 == text.Length)
                return ValidationError.None;
            if (text.Length > MaxPathLength)
                return ValidationError.OverallPathTooLong;
            if (text.Any(c => !(Char.IsLetterOrDigit(c) || c == '.' || c == '-' || c == '_' || c == '@')))
                return ValidationError.IllegalCharacters;

            string host = text;
            int at = text.IndexOf('@');
            if (at >= 0)
            {
                string port = text.Substring(0, at);
                host = text.Substring(at + 1);
                int portNumber;
                if (port.Length > 0 && (!port.All(Char.IsDigit) || !Int32.TryParse(port, out portNumber) || portNumber < 1 || portNumber > 65535))
                    return ValidationError.IllegalPortNumber;
                if (host.Contains('@'))
                    return ValidationError.IllegalCharacters;
                if (0 == host.Length)
                    return ValidationError.NotRootedByComputer;
            }

            if (host.Length < 1)
                return ValidationError.OverallPathTooShort;

            foreach (string label in host.Split('.'))
            {
                if (0 == label.Length)
                    return ValidationError.PathElementTooShort;
                if (label.Length > MaxElementLength)
                    return ValidationError.PathElementTooLong;
            }

            return ValidationError.Ok;
        }
    }

    /// <summary>
    /// A local activation folder entry.
    /// </summary>
    public class PathElementLocal : PathElement
    {
        private static string defaultPath = String.Empty;

        public PathElementLocal(string text, bool selected)
            : base(text, selected)
        {
        }

        /// <summary>
        /// The local activation folder, always searched.
        /// </summary>
        public static string Default
        {
            get { return defaultPath; }
            internal set { defaultPath = value ?? String.Empty; }
        }

        public override bool IsLocalDefault
        {
            get { return IsLocalDefaultPath(Text); }
        }

        public static bool IsLocalDefaultPath(string path)
        {
            return IsEquivalentDestination(path, Default);
        }

        /// <summary>
        /// True when both paths name the same folder.
        /// </summary>
        public static bool IsEquivalentDestination(string path1, string path2)
        {
            if (String.IsNullOrEmpty(path1) || String.IsNullOrEmpty(path2))
                return false;

            return String.Equals(FullFolder(path1), FullFolder(path2), StringComparison.OrdinalIgnoreCase);
        }

        public override bool EquivalentDestination(string otherPath)
        {
            return IsEquivalentDestination(Text, otherPath);
        }

        public override ValidationError Validate(string text)
        {
            if (null == text)
                return ValidationError.Null;

            text = text.Trim();
            if (0 == text.Length)
                return ValidationError.None;
            if (text.Length > MaxPathLength)
                return ValidationError.OverallPathTooLong;
            if (text.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return ValidationError.IllegalCharacters;
            if (!Path.IsPathRooted(text))
                return ValidationError.NotRootedByComputer;

            foreach (string name in text.Split('\\', '/').Skip(1))
            {
                if (name.Length > MaxElementLength * 4)
                    return ValidationError.PathElementTooLong;
            }

            return ValidationError.Ok;
        }

        private static string FullFolder(string path)
        {
            try
            {
                return Path.GetFullPath(path.Trim()).TrimEnd('\\', '/');
            }
            catch (Exception)
            {
                return path.Trim().TrimEnd('\\', '/');
            }
        }
    }
}
