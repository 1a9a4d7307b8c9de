using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TorvaZa.SolviTo.FTACore;

// This browser is used to pick a server name from the connected networks.

namespace TorvaZa.SolviTo.FTAManager.View
{
    class NetworkBrowser
    {
        #region Properties
        private uint BIF_BROWSEFORCOMPUTER = 0x1000;
        #endregion Properties

        #region Win32 Definitions
        private const int CSIDL_NETWORK = 0x0012; // Network Neighborhood
        private const int GWL_STYLE = -16; // Window style
        private const int GWL_EXSTYLE = -20; // Windows Extended Style
        private const int DS_CONTEXTHELP = 0x2000;
        private const int WS_EX_CONTEXTHELP = 0x400;
        private const int WM_USER = 0x400;
        private const int BFFM_INITIALIZED = 1;
        private const int BFFM_ENABLEOK = WM_USER + 101;

        // Using Shell32.dll to get the dialog function
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

        // Using User32.dll to get the dialog function for the SendMessage.
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        // Using Shell32.dll to convert special folder to Pidl
        [DllImport("shell32.dll", SetLastError = true)]
        static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, ref IntPtr ppidl);

        // Using User32.dll to handle window text and message such as initialize or set seletion.
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int SetWindowText(IntPtr hWnd, string text);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowLong(
           IntPtr hWnd,
            int index,
            int value);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(
           IntPtr hWnd,
            int index);

        // The browse info
        // This produces a value that tells C# how to make the data structure that we pass into the function call. 
        // Two of the fields are pointers to a callback function and to a string buffer. We need to use 
        // CharSet.Auto here because the structure has some strings in it.
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct BROWSEINFO
        {
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            public IntPtr pszDisplayName;
            public string lpszTitle;
            public uint ulFlags;
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public BrowseCallbackProc lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        #endregion Win32 Definitions

        // This is the call back procedure required by the Win32 browse function.
        // The function below is the concrete implementation of that.
        public delegate int BrowseCallbackProc(IntPtr hWnd, int msg, IntPtr lp, IntPtr wp);

        public int OnBrowseEvent(IntPtr hWnd, Int32 msg, IntPtr lParam, IntPtr data)
        {
            // The window title and help-button removal can only be changed once the dialog exists,
            // so this is done on the initialization message.
            if (msg == BFFM_INITIALIZED )
            {
                SetWindowText(hWnd, Strings.BrowseServerDialogCaption);

                // Suppress the Help Button
                int Style = GetWindowLong(hWnd, GWL_STYLE);
                // Clearing both the style and extended-style help bits removes the caption help
                // button.
                SetWindowLong(hWnd, GWL_STYLE, Style & ~DS_CONTEXTHELP);
                int ExStyle = GetWindowLong(hWnd, GWL_EXSTYLE);
                SetWindowLong(hWnd, GWL_EXSTYLE, ExStyle & ~WS_EX_CONTEXTHELP);
            }
            return 0;
        }

        // Browse for a computer.  Return the chosen value.
        public string ChooseServer(Form parent)
        {
            // Allocate some space in unmanaged memory to hold the selection returned by the browser dialog
            StringBuilder rootFolder = new StringBuilder(1000);

            // The API gets its data in the form of a pointer to a structure. We need to allocate memory 
            // space for the string buffer. The AllocHGlobal() method of the Marshal class returns an IntPtr. 
            // (AllocHGlobal = allocate global handle.)
            IntPtr pidlSelected = System.IntPtr.Zero;

            // Create the BROWSEINFO structure
            BROWSEINFO bi = new BROWSEINFO();
            bi.hwndOwner = parent.Handle;
            bi.pidlRoot = System.IntPtr.Zero;
            // The shell writes the chosen display name here, up to MAX_PATH (260) UTF-16 characters.
            bi.pszDisplayName = Marshal.AllocHGlobal(260 * 2);
            // A leading null makes the name read back as empty when the dialog is cancelled.
            Marshal.WriteInt16(bi.pszDisplayName, 0);

            bi.lpszTitle = Strings.BrowseServerDialogPrompt;
            bi.ulFlags = BIF_BROWSEFORCOMPUTER;

            // The lpfn element is a pointer to the callback function that manages messages 
            // that pass between the folder dialog box and the application.
            bi.lpfn = OnBrowseEvent;
            bi.lParam = IntPtr.Zero;
            bi.iImage = 0;

            IntPtr pidlNetwork = IntPtr.Zero;

            try
            {
                // Obtain Network Neighborhood pidl
                SHGetSpecialFolderLocation(parent.Handle, CSIDL_NETWORK, ref pidlNetwork);
                // Rooting the dialog at the Network folder limits the choices to network
                // computers.
                bi.pidlRoot = pidlNetwork;

                pidlSelected = SHBrowseForFolder(ref bi);
                // The server name is read from the display-name buffer, not from the returned item
                // list, which is only released.
                return Marshal.PtrToStringAuto(bi.pszDisplayName);
            }
            catch (Exception e)
            {
                Tracer.TraceCritical("NetworkBrowser.ChooseServer threw an exception: {0}", e.Message);
                return null;
            }
            finally
            {
                if (pidlSelected != IntPtr.Zero)
                {
                    // The returned item list and the Network item list come from shell allocation
                    // and are freed with FreeCoTaskMem; the name buffer came from AllocHGlobal and
                    // is freed with FreeHGlobal.
                    Marshal.FreeCoTaskMem(pidlSelected);
                }
                if (pidlNetwork != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pidlNetwork);
                }
                if (bi.pszDisplayName != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(bi.pszDisplayName);
                }
            }
        }
    }
}
