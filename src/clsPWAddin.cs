/*
 * Implements a PACTware add-in that shows its own window and can run PACTware in a reduced
 * "sandbox" layout driven by command-line switches. The constructor registers an assembly
 * resolver, InitializeObject creates the language object and subscribes to the kernel's
 * initialise-finished event, and that one-shot handler reads the command line, sends an XML
 * program-parameter block that hides the status bar, menu bar and toolbars, and opens the add-in
 * window. GetUserInterfaceControlName maps requested interface types to a hosted control. The
 * topology-scan interface supplies English fallback texts, run through the language lookup, plus
 * fixed scan settings.
 */
using System;
using System.Data;
using System.Collections.Generic;
using PWID;
using PWID.Descriptors;
using PWID.Classes;
using PWID.Enumerations;
using PWID.Interfaces;
using PWID.EventArgs;
using PWUtil5;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.TopologyScan.Interfaces;
using System.Reflection;
using PWUtil.Language.Classes;
using System.Windows.Forms;
using PWDC.Classes.CommandLine;

namespace PWDC
{
    /// <summary>
    /// PACTware Addin for PWDC
    /// 
    /// - Displaying the addin window
    /// - Sandbox mode via command line, which hides menu, toolbars and status bar of PACTware
    /// - Settings and texts for the topology scan
    /// 
    /// </summary>
    public class clsPWAddin : clsPWBaseAddin, IAddinTopologyExtension
    {
        /// <summary>
        /// Set only in UIKernel_InitialiseFinishedEvent, so it stays false until PACTware has
        /// finished starting and whenever the SANDBOX switch is absent.
        /// </summary>
        private bool m_SandboxMode;
        /// <summary>
        /// Becomes true as soon as EXCLUSIVEADDIN is on the command line, even if ADDIN names a
        /// different GUID or is missing.
        /// </summary>
        private bool m_ExclusiveAddin = false;
        /// <summary>
        /// Used both as the name in the about-box information and as the value of the Title
        /// property.
        /// </summary>
        private string m_Title = "PACTware DC";
        /// <summary>
        /// Null until InitializeObject runs; GetText checks for this and falls back to the caller's
        /// default text.
        /// </summary>
        private Language m_Language;

        /// <summary>
        /// The GUID passed to the base class is the same literal that the initialise-finished
        /// handler compares with the ADDIN command-line value.
        /// </summary>
        public clsPWAddin() :
            base("{5F25B385-9066-4CEA-869C-7ED38A22EF80}")
        {
            // Setting the PACTware informations for the about box of the addin 
            this.SetPACTwareInformation(this.m_Title,
                                        "PACTware DC Addin",
                                        null,
                                        "Example Vendor",
                                        null);

            // Registered in the constructor, so resolution works from the moment the object
            // exists; this class never unregisters it.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
        }

        /// <summary>
        /// Assembly resolve handler for additional dlls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Null is returned for any name that does not match, which leaves resolution to other
            // handlers or the runtime's normal failure.
            Assembly objAssembly = null;

            // Only assemblies whose full name starts with this prefix are handled here; the check
            // is case-sensitive and ordinal-free culture rules do not apply beyond StartsWith's
            // default.
            if (args.Name.StartsWith("AirspaceFixer"))
            {
                // Looks in the folder holding this add-in's own DLL, not in the host's working
                // directory.
                string strAssemblyFolder = System.IO.Path.GetDirectoryName(Assembly.GetAssembly(typeof(clsPWAddin)).Location);
                // AssemblyName strips version, culture and key token, so only the simple name plus
                // ".dll" forms the file name; LoadFrom throws if that file is absent.
                objAssembly = Assembly.LoadFrom(System.IO.Path.Combine(strAssemblyFolder, new AssemblyName(args.Name).Name + ".dll"));
            }

            return objAssembly;
        }

        /// <summary>
        /// Eigene Initialisierungen 
        /// </summary>
        protected override bool InitializeObject()
        {
            // The base initialisation runs first, and its result is returned unchanged; the steps
            // below run even when it reports false.
            bool flagReturn = base.InitializeObject();

            // Eventhandler registrieren
            this.UIKernel.InitialiseFinishedEvent += new System.EventHandler<PWID.EventArgs.PACTwareEventBaseArgs>(
                                                                   this.UIKernel_InitialiseFinishedEvent);

            // Creating the language object here means OnLanguage and the topology texts depend on
            // InitializeObject having run first.
            this.m_Language = new Language(this.UIKernel.SystemInformation.Path, "PWDCLNG", "GER", "Deutsch", 0x0407);

            // Any failure of the base initialisation is passed back through this value.
            return (flagReturn);
        }

        /// <summary>
        /// Nachdem PACTware vollständig gestartet ist wird diese Funktion aufgerufen
        /// Dort wird geprüft, ob die PWDC Applikation geöffnet werden soll und wenn ja als eigenes Fenster
        /// </summary>
        private void UIKernel_InitialiseFinishedEvent(object sender, PWID.EventArgs.PACTwareEventBaseArgs e)
        {
            // Unsubscribing at once makes the handler run only once; a new delegate with the same
            // target and method is equal to the registered one, so removal works.
            this.UIKernel.InitialiseFinishedEvent -= new System.EventHandler<PWID.EventArgs.PACTwareEventBaseArgs>(
                                                                   this.UIKernel_InitialiseFinishedEvent);

            // Prüfe ob wenn der Parameter EXCLUSIVEADDIN mit uns selbst gesetzt wurde
            // in diesem Fall Fenster sofort anzeigen...
            clsCmdLine CmdLine = new PWDC.Classes.CommandLine.clsCmdLine();
            // Only the presence of EXCLUSIVEADDIN is tested, not its value.
            if (CmdLine.GetCmdLineEntry("EXCLUSIVEADDIN") != null)
            {
                // The ADDIN entry may be null when the switch is absent, which the following
                // condition guards against.
                clsCmdLineEntry CmdLineEntry = CmdLine.GetCmdLineEntry("ADDIN");

                // Set before the GUID test, so ExclusiveAddin reports true even when another
                // add-in was selected.
                this.m_ExclusiveAddin = true;

                // Sandbox handling only starts when ADDIN names this add-in's GUID; the string
                // comparison is exact and case-sensitive.
                if ((CmdLineEntry != null) && (CmdLineEntry.Value == "{5F25B385-9066-4CEA-869C-7ED38A22EF80}"))
                {
                    // Sandbox mode needs three switches together: EXCLUSIVEADDIN, ADDIN with this
                    // GUID, and SANDBOX.
                    this.m_SandboxMode = (CmdLine.GetCmdLineEntry("SANDBOX") != null);

                    if (this.m_SandboxMode)
                    {
                        // The XML block is built line by line; every element ends with a newline
                        // from the environment.
                        string strParameter = "";

                        // The configuration object is created here only to read the interface
                        // language that goes into the parameter block.
                        PWDC.Classes.clsConfiguration objConfiguration = new PWDC.Classes.clsConfiguration(this);

                        strParameter = strParameter + "<?xml version=\"1.0\"?>" + System.Environment.NewLine;
                        strParameter = strParameter + "<PACTware xmlns=\"x-schema:PACTwareProgramParameterSchema.xml\">" + System.Environment.NewLine;
                        strParameter = strParameter + "<Parameters>" + System.Environment.NewLine;

                        // Values of 0 switch the status bar, the menu bar and the three listed
                        // toolbars off, and 1 opens parameter windows maximised.
                        strParameter = strParameter + "<ShowStatusBar showStatusBar=\"0\"/>" + System.Environment.NewLine;
                        strParameter = strParameter + "<ShowMenuBar showMenuBar=\"0\"/>" + System.Environment.NewLine;
                        strParameter = strParameter + "<OpenParameterWindowsMaximized openParameterWindowsMaximized=\"1\"/>" + System.Environment.NewLine;
                        // Toolbar names are the enum member names as text, for example the
                        // CommunicationToolbar member gives name="CommunicationToolbar".
                        strParameter = strParameter + "<ShowToolbar name=\"" + PACTwareEnumMenuTyp.CommunicationToolbar.ToString() + "\" showToolbar=\"0\"/>" + System.Environment.NewLine;
                        strParameter = strParameter + "<ShowToolbar name=\"" + PACTwareEnumMenuTyp.FileToolbar.ToString() + "\" showToolbar=\"0\"/>" + System.Environment.NewLine;
                        strParameter = strParameter + "<ShowToolbar name=\"" + PACTwareEnumMenuTyp.StandardToolbar.ToString() + "\" showToolbar=\"0\"/>" + System.Environment.NewLine;

                        // The configured language is inserted as it stands, without escaping.
                        strParameter = strParameter + "<Language language=\"" + objConfiguration.Language + "\"/>" + System.Environment.NewLine;

                        strParameter = strParameter + "</Parameters>" + System.Environment.NewLine;
                        strParameter = strParameter + "</PACTware>" + System.Environment.NewLine;

                        System.IAsyncResult objResult;

                        // An empty GUID string is passed as the reference, and the parameters are
                        // applied before the window is opened, so PACTware already has its reduced
                        // layout when the add-in window appears.
                        objResult = this.UIKernel.ProgramParameter.BeginSetParameter(System.Guid.Empty.ToString(), strParameter, null, null);

                        // End is called only when Begin returned a result, which waits for the
                        // parameter change to finish.
                        if (objResult != null)
                        {
                            this.UIKernel.ProgramParameter.EndSetParameter(objResult);
                        }

                        // Passing an empty type info makes GetUserInterfaceControlName choose
                        // DialogWindow for this window.
                        objResult = this.UIKernel.BeginShowWindow(System.Guid.Empty.ToString(), this,
                                                                  PWID.Enumerations.PACTwareEnumUserinterfaceType.AddinWindow,
                                                                  "",
                                                                  null,
                                                                  null);

                        // As above, the call completes only when the kernel returned an async
                        // result.
                        if (objResult != null)
                        {
                            this.UIKernel.EndShowWindow(objResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zugehörigen Oberflächenelement für die Userinterface-Art und dem Type-Info ermitteln 
        /// </summary>
        /// <param name="typ">Typ des Anzeigeelementes, welches ermittelt werden soll</param>
        /// <param name="typinfo">Informations des aufrufenden Programmes zum Anzeigeelement</param>
        /// <returns></returns>
        override protected PACTwareUserInterfaceInformation GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            PACTwareUserInterfaceInformation objReturn;

            // Add-in windows get the hosted control, plain Addin requests get an empty descriptor,
            // and any other type goes to the base class.
            switch (typ)
            {
                case PACTwareEnumUserinterfaceType.AddinWindow:
                    // An empty typinfo gives a dialog window and any other value, null included,
                    // gives a floating tool window; the sandbox call passes "" and so gets a
                    // dialog.
                    objReturn = new PACTwareUserInterfaceInformation("PWDC.ctrlPWDCWpf",
                                                                       ((typinfo == "") ? PACTwareEnumWindowDisplayTyp.DialogWindow : PACTwareEnumWindowDisplayTyp.FloatingToolWindow));
                    break;
                case PACTwareEnumUserinterfaceType.Addin:
                    // A default-constructed descriptor names no control, so no add-in content is
                    // supplied for this type.
                    objReturn = new PACTwareUserInterfaceInformation();
                    break;
                default:
                    // The base class decides for all remaining interface types.
                    objReturn = base.GetUserInterfaceControlName(typ, typinfo);
                    break;
            }

            return (objReturn);
        }

        /// <summary>
        /// Es wurde entweder über das Einstellungsprogramm oder über die Parameter bzw. Register eine geändert
        /// Diese auslesen und in den entsprechenden Dienst setzen 
        /// Es wird nur die Sprache geändert, da alles andere einen entsprechenden Programmstart benötigt
        /// 	-Oberflächensprache
        /// </summary>
        protected override void OnLanguage()
        {
            // The base handler runs first so that this.Language already holds the new value when
            // it is passed on.
            base.OnLanguage();

            // Only the language object is updated; this needs InitializeObject to have created it.
            this.m_Language.SetLanguageLCID(this.Language);
        }

        /// <summary>
        /// Programmstart Aufgrund des Wechsels in einem der verbundenen Taskbereiche oder im Menu
        /// </summary>
        protected override string OnStartApplication(PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            // Stays empty for every type except Addin, and also if an exception occurs before the
            // reference is assigned.
            string strReference = "";

            try
            {
                // TraceOut below is skipped when an exception is thrown, because it sits inside
                // the try block.
                PWUtil5.PWDebug.TraceIn();

                // Userinterface Typ
                // 21 = eigener Dialog, eigentlich nicht für die PWDC gedacht, kommt aber aus irgend einem Grund von PACTware bei einer Parameteranzeige...
                switch (typ)
                {
                    // Only this case does anything; all other interface types return the empty
                    // reference without showing a window.
                    case PACTwareEnumUserinterfaceType.Addin:
                        // hier wird beim Programmstart von PACTware ein ominöser Dialog aufgerufen...
                        // ... dies muss wohl sein, da das Register, welches bei den anderen aufgerufen wird hier nicht angezeigt wird...
                        // Deshalb sollte hier eine komplett leeren Dialog angezeigt werden

                        strReference = PWUtil5.clsGuid.GetGuid(false);

                        // A fresh GUID string serves as the window reference and is what the
                        // method returns; the modal window is begun but never ended here.
                        this.UIKernel.BeginShowModalWindow(strReference, this.UIKernel,
                                                           PACTwareEnumUserinterfaceType.Addin,
                                                           "",
                                                          null,
                                                          null,
                                                          null);
                        break;
                }

                PWUtil5.PWDebug.TraceOut();
            }

            catch (Exception ex)
            {
                // Exceptions are shown and swallowed, so callers receive the current reference
                // instead of an error.
                PWUtil5.PWDebug.ShowException(ex);
            }

            return (strReference);
        }

        #region IAddinTopologyExtension
        //========================================

        string IAddinTopologyExtension.GetString(enumLanguageId langid)
        {
            // Each case only supplies a fallback; the text actually returned comes from the
            // language lookup at the end.
            string returnValue = "";
            // Dafür gedacht das auch für Topologiescans eine andere Sprache als die restliche PACTware verwendet werden kann.
            // Falls dies aber nicht gewünscht ist, keine Änderungen nötig.
            switch (langid)
            {
                case enumLanguageId.ScanResultIssueHeaderText: returnValue = "Issue:"; break;    // Scan result dialog, Issue text (Problem, Issue, Incidence, Hint,...)
                case enumLanguageId.ScanContextMenuStartChannel: returnValue = "Start scan for this channel"; break;
                case enumLanguageId.ScanContextMenuStartDevice: returnValue = "Start scan for this device"; break;
                case enumLanguageId.ScanContextMenuMarkAsUnScanned: returnValue = "Mark as not scanned"; break;

                case enumLanguageId.ScanContextMenuMainItemDtmFuntions: returnValue = "DTM functions"; break;   // Text of context menu item where actions of this DTM are added as sub menu items

                case enumLanguageId.ScanContextMenuLoadDtmDataFromDev: returnValue = "Load from device"; break;
                case enumLanguageId.ScanContextMenuExchangeDevice: returnValue = "Exchange device"; break;
                case enumLanguageId.ScanContextMenuStoreDtmDataToDev: returnValue = "Store to device"; break;
                case enumLanguageId.UnknownDevice: returnValue = "Unknown Device"; break;

                case enumLanguageId.ChannelNoScan: returnValue = "Channel does not support Scan"; break;
                case enumLanguageId.ConfigureDtm: returnValue = "Configure DTM"; break;
                case enumLanguageId.IssueList: returnValue = "Issue List"; break;
                case enumLanguageId.MatchingIssueHeader: returnValue = "Matching issue"; break;
                case enumLanguageId.AddressAssignment: returnValue = "Set dtm address"; break;
                case enumLanguageId.UserDialog: returnValue = "User dialog"; break;
                case enumLanguageId.DtmGetAddressFailed: returnValue = "Automatic setting of dtm address was not possible"; break;
                case enumLanguageId.ScanFinished: returnValue = "Message provided by DTM during scan process."; break;
                case enumLanguageId.ScanStateConnectDevice: returnValue = "Connect device"; break;
                case enumLanguageId.ScanProtScanRequested: returnValue = "Scan requested"; break;
                case enumLanguageId.ScanHardwareIdentStarted: returnValue = "Hardware identification started"; break;
                case enumLanguageId.ScanAddingStarted: returnValue = "Adding of found devices started"; break;
                case enumLanguageId.ScanFinishedDone: returnValue = "Done."; break;

                case enumLanguageId.ScanOnlineError: returnValue = "Online error"; break;
                case enumLanguageId.NotSupportedBusDtm: returnValue = "Not supported communication dtm. Scan request not startet."; break;
                case enumLanguageId.ScanRequesNotAccpeted: returnValue = "Scan request not accepted."; break;
                case enumLanguageId.XmlTransformationError: returnValue = "No xml transformation available."; break;
                case enumLanguageId.ScanXmlTransformationError: returnValue = "Scan transformation error."; break;
                case enumLanguageId.ScanInvalidResponse: returnValue = "Invalid or empty scan response."; break;
                case enumLanguageId.DeviceXmlTransformationError: returnValue = "Device transformation error."; break;
                case enumLanguageId.AddDeviceError: returnValue = "Error adding valid device to project."; break;
                case enumLanguageId.StartHardwarIdentError: returnValue = "Error occured during hardware ident."; break;
                // The %s placeholder is returned unfilled; this method does not substitute it.
                case enumLanguageId.AddressAssignmentSetDeviceAddressError: returnValue = "Error setting device address %s."; break;

                default:
                    // Ids without a case fall back to their own enum name, so a missing
                    // translation shows the identifier itself.
                    returnValue = langid.ToString(); break;
            }
            // The key is the enum member name in the "Strings" section, for example
            // ScanFinishedDone is looked up under "ScanFinishedDone" and gives "Done." when no
            // entry exists.
            return this.m_Language.GetString("Strings", langid.ToString(), returnValue);
        }

        PWBaseAddin.TopologyScan.Classes.clsDeviceAssignmentList IAddinTopologyExtension.DeviceAssignmentList
        {
            // No device assignment list is provided to the topology scan.
            get { return null; }
        }

        enumMasterConfiguration IAddinTopologyExtension.MasterConfiguration
        {
            // The remaining properties are fixed answers that set scan behaviour and never change
            // at run time.
            get { return enumMasterConfiguration.Automatic; }
        }

        enumUseGenericDtm IAddinTopologyExtension.UseGenericDTM
        {
            // Generic DTMs are used only where no specific one is available.
            get { return enumUseGenericDtm.OnlyIfNoSpecificDtmAvailable; }
        }

        bool IAddinTopologyExtension.ShowAllDevices
        {
            get { return false; }
        }

        bool IAddinTopologyExtension.Add100PercentMatch
        {
            get { return false; }
        }

        bool IAddinTopologyExtension.DoHardwareIdent
        {
            // Hardware identification is enabled, while the other scan switches in this region
            // stay off.
            get { return true; }
        }

        bool IAddinTopologyExtension.AutoDisconnectAfterScan
        {
            get { return false; }
        }

        bool IAddinTopologyExtension.DoSafeCopy
        {
            get { return false; }
        }

        #endregion


        /// <summary>
        /// Fetches a text from the "Strings" section of the language data, using defaultvalue when
        /// there is no language object yet.
        /// </summary>
        public string GetText(string name, string defaultvalue, params string[] filllist)
        {
            string strReturnValue;

            // Before InitializeObject has run, the default is used, so calls made that early still
            // get text.
            if (this.m_Language == null)
            {
                strReturnValue = defaultvalue;
            }
            else
            {
                strReturnValue = this.m_Language.GetString("Strings", name, defaultvalue);
            }

            // The fill values are applied in both branches, whether the text came from the
            // language data or from the default.
            return (Language.FillString(strReturnValue, filllist));
        }

        /// <summary>
        /// Wraps the string overload with a key derived from the enum member.
        /// </summary>
        public string GetText(enumTextItem item, params string[] filllist)
        {
            // The key is the member name with a prefix, for example a member named X is looked up
            // as "TextItem_X".
            string strLanguage = "TextItem_" + item.ToString();

            // The description of the enum member serves as the default text when the language data
            // has no entry.
            return (this.GetText(strLanguage, item.GetDescription(), filllist));
        }

        public string Title
        {
            get
            {
                return (this.m_Title);
            }
        }

        /// <summary>
        /// Reports whether the EXCLUSIVEADDIN switch was seen; it is false before PACTware finishes
        /// starting.
        /// </summary>
        public bool ExclusiveAddin
        {
            get
            {
                return (this.m_ExclusiveAddin);
            }
        }

        /// <summary>
        /// Zugriff auf das generelle Language-Objekt
        /// </summary>
        internal Language MainLanguage
        {
            get
            {
                return (this.m_Language);
            }
        }

        /// <summary>
        /// True only when all three sandbox switches were present at startup; the window code can
        /// read this to adapt its layout.
        /// </summary>
        public bool SandboxMode
        {
            get
            {
                return this.m_SandboxMode;
            }
        }

    }

    /// <summary>
    /// Konstante Strings, als öffentliche Variablen
    /// </summary>
    /// <remarks></remarks>
    class Consts
    {
        // Registry Keys
        // ========================================================
        /// <summary>
        /// Allgemeine Einstellungen
        /// </summary>
        public const string CREG_SETTINGS = "Settings";
    }
}
