// Stand-in for the host's add-in base library: the base class and the topology-scan interface,
// with only the members that the add-in and the host stand-in use.
using PWBaseAddin.TopologyScan.Classes;
using PWID.Descriptors;
using PWID.Enumerations;
using PWID.Interfaces;
using PWUtil.Language.Classes;

namespace PWBaseAddin.BaseClasses
{
    /// <summary>
    /// Base class of the host's add-ins. The public members are the entries by which the host
    /// reaches the add-in; the protected virtual ones are what an add-in overrides.
    /// </summary>
    public class clsPWBaseAddin
    {
        public clsPWBaseAddin(string guid)
        {
        }

        /// <summary>
        /// The texts for the host's about box
        /// </summary>
        public string[] AboutTexts { get; private set; }

        public IPACTwareUIKernel UIKernel { get; private set; }

        /// <summary>
        /// The host's current language
        /// </summary>
        public Language Language { get; private set; }

        /// <summary>
        /// The host connects its UI kernel and initialises the add-in in the host's language
        /// </summary>
        public bool Initialize(IPACTwareUIKernel objUIKernel, int lcid)
        {
            this.UIKernel = objUIKernel;
            this.Language = new Language(objUIKernel.SystemInformation.Path, "PWLNG", "", "", lcid);

            return (this.InitializeObject());
        }

        /// <summary>
        /// The host has changed its language
        /// </summary>
        public void SetLanguage(int lcid)
        {
            this.Language = new Language(this.UIKernel.SystemInformation.Path, "PWLNG", "", "", lcid);
            this.OnLanguage();
        }

        public PACTwareUserInterfaceInformation GetUserInterfaceInformation(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            return (this.GetUserInterfaceControlName(typ, typinfo));
        }

        public string StartApplication(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            return (this.OnStartApplication(typ, typinfo));
        }

        protected void SetPACTwareInformation(string title, string description, string version, string vendor, string homepage)
        {
            this.AboutTexts = new string[] { title, description, version, vendor, homepage };
        }

        protected virtual bool InitializeObject()
        {
            return (true);
        }

        protected virtual PACTwareUserInterfaceInformation GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            return (new PACTwareUserInterfaceInformation());
        }

        protected virtual void OnLanguage()
        {
        }

        protected virtual string OnStartApplication(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            return ("");
        }
    }
}

namespace PWBaseAddin.TopologyScan.Classes
{
    public class clsDeviceAssignmentList
    {
    }
}

namespace PWBaseAddin.TopologyScan.Interfaces
{
    public enum enumLanguageId
    {
        ScanResultIssueHeaderText,
        ScanContextMenuStartChannel,
        ScanContextMenuStartDevice,
        ScanContextMenuMarkAsUnScanned,
        ScanContextMenuMainItemDtmFuntions,
        ScanContextMenuLoadDtmDataFromDev,
        ScanContextMenuExchangeDevice,
        ScanContextMenuStoreDtmDataToDev,
        UnknownDevice,
        ChannelNoScan,
        ConfigureDtm,
        IssueList,
        MatchingIssueHeader,
        AddressAssignment,
        UserDialog,
        DtmGetAddressFailed,
        ScanFinished,
        ScanStateConnectDevice,
        ScanProtScanRequested,
        ScanHardwareIdentStarted,
        ScanAddingStarted,
        ScanFinishedDone,
        ScanOnlineError,
        NotSupportedBusDtm,
        ScanRequesNotAccpeted,
        XmlTransformationError,
        ScanXmlTransformationError,
        ScanInvalidResponse,
        DeviceXmlTransformationError,
        AddDeviceError,
        StartHardwarIdentError,
        AddressAssignmentSetDeviceAddressError
    }

    public enum enumMasterConfiguration
    {
        Automatic
    }

    public enum enumUseGenericDtm
    {
        OnlyIfNoSpecificDtmAvailable
    }

    /// <summary>
    /// Texts and settings that an add-in gives the host's topology scan
    /// </summary>
    public interface IAddinTopologyExtension
    {
        string GetString(enumLanguageId langid);

        clsDeviceAssignmentList DeviceAssignmentList { get; }

        enumMasterConfiguration MasterConfiguration { get; }

        enumUseGenericDtm UseGenericDTM { get; }

        bool ShowAllDevices { get; }

        bool Add100PercentMatch { get; }

        bool DoHardwareIdent { get; }

        bool AutoDisconnectAfterScan { get; }

        bool DoSafeCopy { get; }
    }
}
