/*
 * Builds a printable report of activation requests: Print turns each request into an ordered
 * label-to-value dictionary and passes the whole list, with a localized intro, to the
 * KeyValuePrinter that the constructor creates once for the given document name and print control.
 */
using TorvaZa.SolviTo.FTAManager.Presenter;
using TorvaZa.SolviTo.FTACore;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace TorvaZa.SolviTo.FTAManager.View
{
    class ActivationPrinter
    {
        KeyValuePrinter keyValuePrinter;

        public ActivationPrinter(string documentName, RichTextBoxPrintCtrl richTextCompletion)
        {
            keyValuePrinter = new KeyValuePrinter(documentName, richTextCompletion);
        }

        public void Print(ActRequestList activationList)
        {
            string printIntro = Strings.GetActPrintIntro;

            List<OrderedDictionary> listRequests = new List<OrderedDictionary>(activationList.Count);

            foreach (ActRequest activeRequest in activationList)
            {
                // Six is only an initial capacity; an entry can hold up to nine keys, and
                // insertion order is the printed order, so any error lines come before the product
                // details.
                OrderedDictionary activationToPrint = new OrderedDictionary(6);

                if (activeRequest.success == eActReqSuccess.QueryFailure)
                {
                    activationToPrint[Strings.GetActPrintQueryError] = activeRequest.queryErrorMessage;
                }

                if ((activeRequest.success == eActReqSuccess.Failure) ||
                    (activeRequest.acknowledgeStatus.Success == false))
                {
                    // Error messages are joined into one value, so ["A","B"] prints as "A;B".
                    activationToPrint[Strings.GetActPrintActError] = string.Join(";", activeRequest.acknowledgeStatus.ErrorMessages);
                }

                activationToPrint[Strings.GetActPrintProduct] = activeRequest.productDesc;

                activationToPrint[Strings.GetActPrintSerial] = activeRequest.serial;
                activationToPrint[Strings.GetActPrintProductKey] = activeRequest.productKey;
                activationToPrint[Strings.GetActPrintBindingID] = activeRequest.hostid;

                if (activeRequest.SelectedProductVersionItem != null)
                {
                    if (activeRequest.SelectedProductVersionItem.LicenseType != LicensingService.eLicenseType.Unknown)
                    {
                        activationToPrint[Strings.GetActPrintType] = activeRequest.SelectedProductVersionItem.LicenseTypeAsLocalizedString;
                    }

                    // The requested count is shown only for counted licenses; other license types
                    // omit that line.
                    if (LicensingService.eLicenseType.Counted == activeRequest.SelectedProductVersionItem.LicenseType)
                    {
                        activationToPrint[Strings.GetActPrintNumberRequested] = activeRequest.numberRequest.ToString();
                    }
                }

                if (!string.IsNullOrEmpty(activeRequest.Destination))
                {
                    // When the host ID has a CodeMeter form, its description replaces the raw
                    // destination text.
                    activationToPrint[Strings.GetActPrintDestination] = activeRequest.HostID.AsCodeMeter != null ? activeRequest.HostID.Description : activeRequest.Destination;
                }

                listRequests.Add(activationToPrint);
            }

            // All requests go out in one print call; an empty activation list still passes the
            // intro.
            keyValuePrinter.Print(listRequests, printIntro);
        }
    }
}
