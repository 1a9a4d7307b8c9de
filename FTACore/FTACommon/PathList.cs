using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.SolviTo.FTACommon
{
    /// <summary>
    /// The ordered activation search path: local activation folders and licence servers.
    /// </summary>
    public class PathList : List<PathElement>
    {
        /// <summary>
        /// Version of the stored path this list was read from.
        /// </summary>
        public int BaseVersion { get; set; }

        /// <summary>
        /// True when other holds the same entries, in the same order and selection.
        /// </summary>
        public bool IsEquivalent(PathList other)
        {
            if (null == other || other.Count != Count)
                return false;

            for (int i = 0; i < Count; i++)
            {
                if ((this[i] is PathElementLocal) != (other[i] is PathElementLocal) ||
                    this[i].Selected != other[i].Selected ||
                    !String.Equals(this[i].Text, other[i].Text, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when the only local folder in the path is the default activation folder.
        /// </summary>
        public bool IsLocalPathJustDefault()
        {
            return this.OfType<PathElementLocal>().All(e => e.IsLocalDefault);
        }

        /// <summary>
        /// The local licence service serves the selected local folders, so a change to them
        /// takes effect only after the service restarts.
        /// </summary>
        public bool WouldRequireServerRestart(PathList newPath)
        {
            if (null == newPath)
                return false;

            List<string> before = SelectedLocalFolders(this);
            List<string> after = SelectedLocalFolders(newPath);
            return !before.SequenceEqual(after, StringComparer.OrdinalIgnoreCase);
        }

        private static List<string> SelectedLocalFolders(PathList list)
        {
            return list.OfType<PathElementLocal>().Where(e => e.Selected || e.IsLocalDefault).Select(e => e.Text.Trim().TrimEnd('\\', '/')).ToList();
        }
    }
}
