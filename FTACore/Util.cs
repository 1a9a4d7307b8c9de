using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// A set of distinct items.
    /// </summary>
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> items;

        public Set(IEnumerable<T> items)
        {
            this.items = new HashSet<T>(items);
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The one shared instance of T.
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T SharedInstance
        {
            get { return instance.Value; }
        }
    }

    /// <summary>
    /// The log: every message goes to the log file (and to trace listeners).
    /// </summary>
    public static class Tracer
    {
        private static readonly object fileLock = new object();

        /// <summary>The log file; nothing is written to a file while it is null.</summary>
        internal static string LogFile { get; set; }

        public static void TraceVerbose(string format, params object[] args)
        {
            Write("VERBOSE", format, args);
        }

        public static void TraceCritical(string format, params object[] args)
        {
            Write("CRITICAL", format, args);
        }

        internal static void TraceAudit(string format, params object[] args)
        {
            Write("AUDIT", format, args);
        }

        private static void Write(string level, string format, object[] args)
        {
            string message;
            try
            {
                message = (null == args || 0 == args.Length) ? format : String.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                message = format + " " + String.Join(" ", args);
            }

            string line = String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, level, message);
            System.Diagnostics.Trace.WriteLine(line);

            string logFile = LogFile;
            if (null == logFile)
                return;

            lock (fileLock)
            {
                try
                {
                    File.AppendAllText(logFile, line + Environment.NewLine);
                }
                catch (IOException)
                {
                    // Logging never stops the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }

    /// <summary>
    /// What the current user is allowed to do.
    /// </summary>
    public class Security
    {
        public static class Allows
        {
            /// <summary>
            /// The search path may be changed unless its file is made read-only.
            /// </summary>
            public static bool ModifyingSearchPath
            {
                get
                {
                    string file = SearchPathStore.FileName;
                    return (null == file) || !File.Exists(file) || (File.GetAttributes(file) & FileAttributes.ReadOnly) == 0;
                }
            }
        }
    }
}
