using System;
using System.Windows.Forms;

namespace TorvaZa.SolviTo.FTAManager.View
{
    /// <summary>
    /// The 'using' keyword causes the containing scope to have a wait cursor.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        public WaitCursor()
        {
            // Dispose sets Default, not the prior cursor, so a nested instance ends the wait
            // cursor early.
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
