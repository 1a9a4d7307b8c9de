using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TorvaZa.SolviTo.FTACommon;

namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Keeps the activation search path in a plain file in the data folder: a version line, then
    /// one entry a line, "local" or "server", whether it is selected, and its text.
    /// </summary>
    internal static class SearchPathStore
    {
        /// <summary>The search path file; set by the model.</summary>
        internal static string FileName { get; set; }

        /// <summary>
        /// Reads the path. The default activation folder is always its first local entry.
        /// </summary>
        internal static PathList Read()
        {
            PathList list = new PathList();
            if (null != FileName && File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    string[] parts = line.Split(new[] { '\t' }, 3);
                    if (2 == parts.Length && "version" == parts[0])
                    {
                        list.BaseVersion = Int32.Parse(parts[1], CultureInfo.InvariantCulture);
                    }
                    else if (3 == parts.Length)
                    {
                        bool selected = "1" == parts[1];
                        list.Add("local" == parts[0] ? (PathElement)new PathElementLocal(parts[2], selected) : new PathElementServer(parts[2], selected));
                    }
                }
            }

            if (!list.Any(e => e.IsLocalDefault))
                list.Insert(0, new PathElementLocal(PathElementLocal.Default, true));

            return list;
        }

        internal static void Write(PathList searchPath)
        {
            List<string> lines = new List<string> { "version\t" + (searchPath.BaseVersion + 1).ToString(CultureInfo.InvariantCulture) };
            lines.AddRange(searchPath.Select(e => (e is PathElementLocal ? "local" : "server") + "\t" + (e.Selected ? "1" : "0") + "\t" + e.Text));
            File.WriteAllLines(FileName, lines);
        }
    }
}
