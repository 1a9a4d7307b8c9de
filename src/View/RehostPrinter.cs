/*
 * Prints a rehost list as key/value blocks, one block per item, holding product name, serial
 * number and rehost code. The blocks go under a header built from the rehost instructions text and
 * the support phone number in the shared app preferences. Printing is handed to a KeyValuePrinter
 * made once per instance for the given document name and rich text control.
 */
using System.Collections.Specialized;
using System.Collections.Generic;

using TorvaZa.SolviTo.FTACommon;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.View
{
    internal class RehostPrinter
    {
        private KeyValuePrinter keyValuePrinter;

        public RehostPrinter(string documentName, RichTextBoxPrintCtrl richTextCompletion)
        {
            keyValuePrinter = new KeyValuePrinter(documentName, richTextCompletion);
        }

        public void Print(RehostList rehostList)
        {
            string headerText = string.Format(Strings.PrintedRehostInstructions, Singleton<AppPreference>.SharedInstance.SupportPhoneNumber);
            // The list is presized to the item count, and each OrderedDictionary keeps insertion
            // order, so fields print as product, serial number, rehost code.
            List<OrderedDictionary> orderedDictionaryList = new List<OrderedDictionary>(rehostList.Count);
            foreach (RehostInfo item in rehostList)
            {
                OrderedDictionary orderedDictionary = new OrderedDictionary(6);
                orderedDictionary[Strings.RehostPrintProduct] = item.ProductName;
                orderedDictionary[Strings.RehostPrintSerialNumber] = item.SerialNumber;
                orderedDictionary[Strings.RehostPrintRehostCode] = item.RehostCode;
                orderedDictionaryList.Add(orderedDictionary);
            }
            keyValuePrinter.Print(orderedDictionaryList, headerText);
        }
    }
}
