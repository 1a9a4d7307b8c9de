/*
 * Holds the core library's fixed English user texts as static read-only properties, each returning
 * a constant. The texts containing {0} and {1} are composite format strings.
 */
namespace TorvaZa.SolviTo.FTACore
{
    /// <summary>
    /// Texts of the core library.
    /// </summary>
    public static class CoreStrings
    {
        /// <summary>
        /// Used as the description of each FlexNet host-ID binding that GetBindings builds for this
        /// computer.
        /// </summary>
        public static string BindingDescrThisComputer { get { return "This computer"; } }

        internal static string LicenseTypeNode { get { return "Node-locked"; } }
        internal static string LicenseTypeCounted { get { return "Counted"; } }
        internal static string LicenseTypeUnknown { get { return "Unknown"; } }
        internal static string UserCanceled { get { return "Canceled by the user."; } }
        internal static string ActivationNotFound { get { return "No activation of serial number {0} for {1} was found."; } }
        /// <summary>
        /// CallService returns this text as the error of every request when the model was built
        /// without a service address, so each query, refresh or rehost reports it and nothing is
        /// thrown.
        /// </summary>
        internal static string NoActivationService { get { return "No activation web service is configured."; } }
        internal static string TransportFileNoName { get { return "No transport file is named."; } }
        internal static string TransportFileFolderMissing { get { return "The folder {0} does not exist."; } }
        internal static string TransportFileReadOnly { get { return "{0} is read-only."; } }
        internal static string TransportFileCannotRead { get { return "The transport file {0} cannot be read: {1}"; } }
        internal static string TransportFileCannotWrite { get { return "The transport file {0} cannot be written: {1}"; } }
        internal static string TransportFileInvalid { get { return "{0} is not a transport file."; } }
    }
}
