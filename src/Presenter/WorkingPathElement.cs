namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    using TorvaZa.SolviTo.FTACommon;
    using System;
    using System.Collections.Generic;
    using System.Net;


	/// <summary>
	/// Custom performance for a List derived classes, Path.
	/// </summary>
	internal class WorkingPathElement : PathElementServer
	{
        // used to store alternative representation forms
        readonly List<string> alternateText = new List<string>();

		/// <summary>
		/// This constructor leaves the alternate names empty until Text is set.
		/// </summary>
		public WorkingPathElement()
		{
		}

        /// <summary>
        /// Whether the alternate names get filled here depends on whether the base constructor sets
        /// the Text property.
        /// </summary>
        public WorkingPathElement(string text, bool selected)
            : base(text, selected)
        {
        }

        /// <summary>
        /// Set alternative representation form for this server
        /// </summary>
        /// <param name="text">AlternateText</param>
        private void PopulateAlternativeText(string text)
        {
            // The names of an earlier Text no longer apply.
            alternateText.Clear();
            // A failed lookup must not stop the Text setter, so every error is caught here.
            try
            {
                String[] splitResultArray = text.Split('.');
                // If IP address, return the host name as the AlternateText
                if (splitResultArray.Length > 3)
                {
                    // fully qualified domain names get resolved to the host name
                    alternateText.Add(Dns.GetHostEntry(text).HostName);
                }
                else
                {
                    // Short names get resolved to the IP addresses
                    // NOTE: Two patterns show up:
                    // single LAN address (IPv4) followed by one or more IPv6 addresses or
                    // multiple LAN addresses (IPv4) followed by one or more IPv6 addresses

                    // Get all addresses for the server in an array
                    IPAddress[] addresses = Dns.GetHostAddresses(text);
                    // convert each to string and add to existing entries.
                    foreach (IPAddress address in addresses)
                    {
                        alternateText.Add(address.ToString());
                    }
                }
            }
            // Either the name resolution failed or the IPAddress.ToString() failed on one of the addresses.
            catch (Exception)
            {
                // Any failure wipes all alternates, so matching falls back to the plain text only.
                alternateText.Clear();
            }
        }

        /// <summary>Settor - set text value and AlternateText at the same time.</summary>
        /// <value>string text</value>
        public override string Text
        {
            get { return base.Text; }
            set 
            { 
                // The base text is set before the lookup, so a failed lookup still leaves the new
                // text in place.
                base.Text = value; 

                // populate the Alternative Text for this value
                PopulateAlternativeText(value);
            }
        }

        // comparison function to see if two servers are actually the same in all forms
        public override bool EquivalentDestination(string otherPath)
        {
            // The base comparison runs first; the name lookups are tried only when it fails.
            bool result = base.EquivalentDestination(otherPath);
            if (!result)
            {
                // didn't match the one and only text, so look to other name representations
                foreach (string alternate in alternateText)
                {
                    // Alternates are compared ignoring case.
                    if (String.Compare(alternate, otherPath, true) == 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
	}
}
