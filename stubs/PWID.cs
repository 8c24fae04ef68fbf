// Stand-in for the host's interface library: only the types and members that the add-in and the
// host stand-in use.
using System;
using PWID.Classes;
using PWID.Enumerations;
using PWID.EventArgs;

namespace PWID.Enumerations
{
    public enum PACTwareEnumUserinterfaceType
    {
        AddinWindow,
        Addin = 21
    }

    public enum PACTwareEnumWindowDisplayTyp
    {
        DialogWindow,
        FloatingToolWindow
    }

    public enum PACTwareEnumMenuTyp
    {
        CommunicationToolbar,
        FileToolbar,
        StandardToolbar
    }
}

namespace PWID.Descriptors
{
    /// <summary>
    /// What an add-in tells the host about a window: the control to create and how to show it.
    /// Without a control name the window is blank.
    /// </summary>
    public class PACTwareUserInterfaceInformation
    {
        public PACTwareUserInterfaceInformation()
        {
        }

        public PACTwareUserInterfaceInformation(string controlName, PACTwareEnumWindowDisplayTyp displayTyp)
        {
            this.ControlName = controlName;
            this.DisplayTyp = displayTyp;
        }

        public string ControlName { get; private set; }

        public PACTwareEnumWindowDisplayTyp DisplayTyp { get; private set; }
    }
}

namespace PWID.EventArgs
{
    public class PACTwareEventBaseArgs : System.EventArgs
    {
    }
}

namespace PWID.Classes
{
    /// <summary>
    /// The host's system information
    /// </summary>
    public class clsSystemInformation
    {
        public clsSystemInformation(string path)
        {
            this.Path = path;
        }

        /// <summary>
        /// The host's folder
        /// </summary>
        public string Path { get; private set; }
    }
}

namespace PWID.Interfaces
{
    /// <summary>
    /// The host's UI kernel as an add-in sees it
    /// </summary>
    public interface IPACTwareUIKernel
    {
        event EventHandler<PACTwareEventBaseArgs> InitialiseFinishedEvent;

        clsSystemInformation SystemInformation { get; }

        IPACTwareProgramParameter ProgramParameter { get; }

        IAsyncResult BeginShowWindow(string reference, object caller, PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state);

        void EndShowWindow(IAsyncResult result);

        IAsyncResult BeginShowModalWindow(string reference, object caller, PACTwareEnumUserinterfaceType typ, string typinfo, object parameter, AsyncCallback callback, object state);
    }

    /// <summary>
    /// Applies a parameter document to the host
    /// </summary>
    public interface IPACTwareProgramParameter
    {
        IAsyncResult BeginSetParameter(string reference, string document, AsyncCallback callback, object state);

        void EndSetParameter(IAsyncResult result);
    }
}
