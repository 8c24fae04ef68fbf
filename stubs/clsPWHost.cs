// Stand-in for the host frame application: the UI kernel for one hosted add-in. It keeps the
// host's state, applies parameter documents to it and records the windows it is asked for; it
// draws no window.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using PWBaseAddin.BaseClasses;
using PWID.Classes;
using PWID.Descriptors;
using PWID.Enumerations;
using PWID.EventArgs;
using PWID.Interfaces;

namespace PWHost
{
    /// <summary>
    /// A window the host was asked for
    /// </summary>
    public class clsPWHostWindow
    {
        public string Reference;
        public PACTwareUserInterfaceInformation Information;
        public object Control;
        public bool Modal;
    }

    public class clsPWHost : IPACTwareUIKernel, IPACTwareProgramParameter
    {
        private clsPWBaseAddin m_Addin;

        public bool StatusBarShown = true;
        public bool MenuBarShown = true;
        public bool ParameterWindowsMaximized;
        public List<string> HiddenToolbars = new List<string>();
        public List<clsPWHostWindow> Windows = new List<clsPWHostWindow>();

        public clsPWHost(string path, int lcid)
        {
            this.SystemInformation = new clsSystemInformation(path);
            this.LCID = lcid;
        }

        public event EventHandler<PACTwareEventBaseArgs> InitialiseFinishedEvent;

        public clsSystemInformation SystemInformation { get; private set; }

        public IPACTwareProgramParameter ProgramParameter
        {
            get
            {
                return (this);
            }
        }

        /// <summary>
        /// The host's current language
        /// </summary>
        public int LCID { get; private set; }

        /// <summary>
        /// Connects this kernel to the add-in and initialises it
        /// </summary>
        public bool Load(clsPWBaseAddin objAddin)
        {
            this.m_Addin = objAddin;

            return (objAddin.Initialize(this, this.LCID));
        }

        /// <summary>
        /// The host has started completely
        /// </summary>
        public void RaiseInitialiseFinished()
        {
            this.InitialiseFinishedEvent?.Invoke(this, new PACTwareEventBaseArgs());
        }

        /// <summary>
        /// Changes the host's language; a changed language goes to the add-in
        /// </summary>
        public void SetLanguage(int lcid)
        {
            if (lcid != this.LCID)
            {
                this.LCID = lcid;
                this.m_Addin.SetLanguage(lcid);
            }
        }

        public IAsyncResult BeginSetParameter(string reference, string document, AsyncCallback callback, object state)
        {
            foreach (XElement objElement in XDocument.Parse(document).Descendants())
            {
                switch (objElement.Name.LocalName)
                {
                    case "ShowStatusBar":
                        this.StatusBarShown = ((string)objElement.Attribute("showStatusBar") != "0");
                        break;
                    case "ShowMenuBar":
                        this.MenuBarShown = ((string)objElement.Attribute("showMenuBar") != "0");
                        break;
                    case "OpenParameterWindowsMaximized":
                        this.ParameterWindowsMaximized = ((string)objElement.Attribute("openParameterWindowsMaximized") == "1");
                        break;
                    case "ShowToolbar":
                        string strName = (string)objElement.Attribute("name");

                        this.HiddenToolbars.Remove(strName);
                        if ((string)objElement.Attribute("showToolbar") == "0")
                        {
                            this.HiddenToolbars.Add(strName);
                        }
                        break;
                    case "Language":
                        this.SetLanguage(int.Parse((string)objElement.Attribute("language")));
                        break;
                }
            }

            return (Finish(callback, state));
        }

        public void EndSetParameter(IAsyncResult result)
        {
        }

        public IAsyncResult BeginShowWindow(string reference, object caller, PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state)
        {
            return (this.ShowWindow(reference, typ, typinfo, false, callback, state));
        }

        public void EndShowWindow(IAsyncResult result)
        {
        }

        public IAsyncResult BeginShowModalWindow(string reference, object caller, PACTwareEnumUserinterfaceType typ, string typinfo, object parameter, AsyncCallback callback, object state)
        {
            return (this.ShowWindow(reference, typ, typinfo, true, callback, state));
        }

        /// <summary>
        /// Asks the add-in what to show, creates the named control from the add-in's assembly and
        /// records the window
        /// </summary>
        private IAsyncResult ShowWindow(string reference, PACTwareEnumUserinterfaceType typ, string typinfo, bool modal, AsyncCallback callback, object state)
        {
            clsPWHostWindow objWindow = new clsPWHostWindow();

            objWindow.Reference = reference;
            objWindow.Information = this.m_Addin.GetUserInterfaceInformation(typ, typinfo);
            objWindow.Modal = modal;
            if (!string.IsNullOrEmpty(objWindow.Information.ControlName))
            {
                objWindow.Control = this.m_Addin.GetType().Assembly.CreateInstance(objWindow.Information.ControlName);
            }
            this.Windows.Add(objWindow);

            return (Finish(callback, state));
        }

        /// <summary>
        /// Every request finishes at once: the callback runs and a finished result is returned
        /// </summary>
        private static IAsyncResult Finish(AsyncCallback callback, object state)
        {
            TaskCompletionSource<bool> objSource = new TaskCompletionSource<bool>(state);

            objSource.SetResult(true);
            callback?.Invoke(objSource.Task);

            return (objSource.Task);
        }
    }
}
