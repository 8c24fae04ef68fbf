/*
 * Main runs a host with the process's own command line and prints the results. It builds a host on
 * the program's folder and connects a new add-in to it. It then signals that start-up is complete
 * and starts the add-in's application. Finally it prints the add-in's settings, the host state
 * that any parameter documents changed, each window the host recorded, and each topology property
 * and text.
 */
using System;
using System.Reflection;
using PWBaseAddin.TopologyScan.Interfaces;
using PWDC;
using PWHost;
using PWID.Enumerations;

namespace PWDCHost
{
    /// <summary>
    /// The example host: does the host's part for the add-in, with the host's command line as its
    /// own, and prints what came of it
    /// </summary>
    class Program
    {
        static void Main()
        {
            // 0x0409 is 1033 in decimal. That is the "Language" value printed at the end unless a
            // parameter document changes the host's language.
            clsPWHost objHost = new clsPWHost(AppDomain.CurrentDomain.BaseDirectory, 0x0409);
            clsPWAddin objAddin = new clsPWAddin();

            // Load passes this host to the add-in's Initialize as its UI kernel and language. This
            // must happen before the event is raised and the application is started.
            objHost.Load(objAddin);
            objHost.RaiseInitialiseFinished();
            objAddin.StartApplication(PACTwareEnumUserinterfaceType.Addin, "");

            Console.WriteLine("About: " + string.Join(" | ", objAddin.AboutTexts));
            Console.WriteLine("ExclusiveAddin: " + objAddin.ExclusiveAddin);
            Console.WriteLine("SandboxMode: " + objAddin.SandboxMode);
            Console.WriteLine("Status bar shown: " + objHost.StatusBarShown);
            Console.WriteLine("Menu bar shown: " + objHost.MenuBarShown);
            // An empty list prints nothing after the colon.
            Console.WriteLine("Hidden toolbars: " + string.Join(" ", objHost.HiddenToolbars));
            Console.WriteLine("Parameter windows maximized: " + objHost.ParameterWindowsMaximized);
            Console.WriteLine("Language: " + objHost.LCID);
            foreach (clsPWHostWindow objWindow in objHost.Windows)
            {
                // Control stays null when the add-in names no control, so a blank window prints
                // only its reference, display type and any modal flag.
                Console.WriteLine("Window: " + objWindow.Reference + " " + ((objWindow.Control == null) ? "" : objWindow.Control.GetType().FullName) +
                                  " " + objWindow.Information.DisplayTyp + (objWindow.Modal ? " modal" : ""));
            }
            // Reading through the interface's PropertyInfo works on any object that implements the
            // interface.
            foreach (PropertyInfo objProperty in typeof(IAddinTopologyExtension).GetProperties())
            {
                Console.WriteLine(objProperty.Name + ": " + objProperty.GetValue(objAddin));
            }
            foreach (enumLanguageId objId in Enum.GetValues(typeof(enumLanguageId)))
            {
                Console.WriteLine(objId + ": " + ((IAddinTopologyExtension)objAddin).GetString(objId));
            }
        }
    }
}
