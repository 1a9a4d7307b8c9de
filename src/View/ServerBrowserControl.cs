/*
 * An empty user control with a routine that lists Windows networking domains through the WinNT
 * directory provider and, for each computer in each domain, writes its name and resolved IP
 * addresses to the console. The control itself displays nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Net;
using System.Net.NetworkInformation;

namespace TorvaZa.SolviTo.FTAManager.View
{
    public class ServerBrowserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public ServerBrowserControl()
        {
            InitializeComponent();
        }

        private void FetchServers()
        {
            // Only children whose schema class is Domain are descended into, and inside a domain
            // only Computer entries are resolved.
            DirectoryEntry root = new DirectoryEntry("WinNT:");

            foreach (DirectoryEntry domain in root.Children)
            {
                if (domain.SchemaClassName == "Domain")
                {
                    Console.WriteLine("Domain {0}", domain.Name);

                    DirectoryEntry entry = new DirectoryEntry("WinNT://" + domain.Name);

                    foreach (DirectoryEntry computer in entry.Children)
                    {
                        if (computer.SchemaClassName == "Computer")
                        {
                            Console.WriteLine("    Computer {0}", computer.Name);

                            try
                            {
                                // A name that DNS cannot resolve throws; the catch skips that
                                // computer and the loop goes on with the next one.
                                IPHostEntry ipHostEntry = Dns.GetHostEntry(computer.Name);
                                if (ipHostEntry != null && ipHostEntry.AddressList.Length > 0)
                                {
                                    // Every address returned is printed, IPv4 and IPv6 alike.
                                    for (int addrIndex = 0; addrIndex < (ipHostEntry.AddressList.Length); addrIndex++)
                                    {
                                        Console.WriteLine("        IP Address: {0}", ipHostEntry.AddressList[addrIndex].ToString());
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Unable to get the host entry; continue
                            }
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
