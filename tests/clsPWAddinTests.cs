/*
 * Tests that drive clsPWAddin through a host created fresh for each test. The host's folder is a
 * new temporary directory and its language is 0x0407. Load writes any language file into that
 * folder before connecting the add-in, and Dispose deletes the folder. The theory runs the example
 * host as a separate process, with a language value written to the registry under the add-in's
 * title.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using PWBaseAddin.TopologyScan.Interfaces;
using PWHost;
using PWID.Enumerations;
using Xunit;

namespace PWDC.Tests
{
    /// <summary>
    /// Tests of the add-in, each through clsPWAddin as the host stand-in joins it
    /// </summary>
    public class clsPWAddinTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        private string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private clsPWHost m_Host;

        public clsPWAddinTests()
        {
            Directory.CreateDirectory(this.m_Folder);
            // Language file names use the LCID as four hex digits, so this host reads files ending
            // in _0407.lng.
            this.m_Host = new clsPWHost(this.m_Folder, 0x0407);
        }

        public void Dispose()
        {
            Directory.Delete(this.m_Folder, true);
        }

        /// <summary>
        /// Writes the language file, if any, into the host's folder and loads the add-in
        /// </summary>
        private clsPWAddin Load(string file = null, params string[] lines)
        {
            clsPWAddin objAddin = new clsPWAddin();

            if (file != null)
            {
                // The file must exist before Load because the language file is read during
                // Initialize.
                File.WriteAllLines(Path.Combine(this.m_Folder, file), lines);
            }
            this.m_Host.Load(objAddin);

            return (objAddin);
        }

        [Fact]
        public void LoadedAddinTakesTopologyTextsFromItsLanguageFile()
        {
            // A key found in the file wins. A known id without a key gets its built-in text, and
            // an undefined id such as 999 gets its number as text.
            IAddinTopologyExtension objAddin = this.Load("PWDCLNG_0407.lng", "[Strings]", "ScanFinishedDone=Fertig.");

            Assert.Equal("Fertig.", objAddin.GetString(enumLanguageId.ScanFinishedDone));
            Assert.Equal("Unknown Device", objAddin.GetString(enumLanguageId.UnknownDevice));
            Assert.Equal("999", objAddin.GetString((enumLanguageId)999));
        }

        [Fact]
        public void HostLanguageChangeSwitchesTheLanguageFile()
        {
            // No _0407 file exists, so only after the change to 0x0409 is this file read.
            IAddinTopologyExtension objAddin = this.Load("PWDCLNG_0409.lng", "[Strings]", "ScanFinishedDone=Finished.");

            this.m_Host.SetLanguage(0x0409);

            Assert.Equal("Finished.", objAddin.GetString(enumLanguageId.ScanFinishedDone));
        }

        [Fact]
        public void GetTextFillsTheDefaultOrTheLanguageFilesValue()
        {
            // Without Load the add-in has no language, so the default is used with %1 replaced by
            // "x".
            Assert.Equal("Default x", new clsPWAddin().GetText("Name", "Default %1", "x"));

            clsPWAddin objAddin = this.Load("PWDCLNG_0407.lng", "[Strings]", "Name=Wert %1", "TextItem_5=Fünf %1");

            Assert.Equal("Wert x", objAddin.GetText("Name", "Default %1", "x"));
            // Value 5 names no member, so the text is looked up under the key TextItem_5.
            Assert.Equal("Fünf x", objAddin.GetText((enumTextItem)5, "x"));
        }

        [Fact]
        public void HostShowsTheAddinWindowAsDialogOrFloatingToolWindow()
        {
            this.Load();
            // An empty typinfo gives a dialog window and any other text gives a floating tool
            // window.
            this.m_Host.BeginShowWindow("dialog", null, PACTwareEnumUserinterfaceType.AddinWindow, "", null, null);
            this.m_Host.BeginShowWindow("floating", null, PACTwareEnumUserinterfaceType.AddinWindow, "other", null, null);

            Assert.IsType<ctrlPWDCWpf>(this.m_Host.Windows[0].Control);
            Assert.Equal(PACTwareEnumWindowDisplayTyp.DialogWindow, this.m_Host.Windows[0].Information.DisplayTyp);
            Assert.IsType<ctrlPWDCWpf>(this.m_Host.Windows[1].Control);
            Assert.Equal(PACTwareEnumWindowDisplayTyp.FloatingToolWindow, this.m_Host.Windows[1].Information.DisplayTyp);
        }

        [Fact]
        public void StartingTheApplicationOfTypeAddinOpensABlankModalWindow()
        {
            clsPWAddin objAddin = this.Load();
            string strReference = objAddin.StartApplication(PACTwareEnumUserinterfaceType.Addin, "");

            // An AddinWindow start returns an empty reference and opens nothing, as the single
            // recorded window shows.
            Assert.Equal("", objAddin.StartApplication(PACTwareEnumUserinterfaceType.AddinWindow, ""));
            clsPWHostWindow objWindow = Assert.Single(this.m_Host.Windows);
            // The reference of the Addin start is a GUID and is also the window's reference.
            Assert.True(Guid.TryParse(strReference, out _));
            Assert.Equal(strReference, objWindow.Reference);
            Assert.Null(objWindow.Control);
            Assert.True(objWindow.Modal);
        }

        /// <summary>
        /// The example host run with a command line; the second case shows that entry names
        /// ignore case and that a leading - counts as /
        /// </summary>
        [Theory]
        [InlineData("/EXCLUSIVEADDIN /ADDIN={5F25B385-9066-4CEA-869C-7ED38A22EF80} /SANDBOX", true)]
        [InlineData("-exclusiveaddin /Addin={5F25B385-9066-4CEA-869C-7ED38A22EF80} /sandbox", true)]
        [InlineData("/EXCLUSIVEADDIN /ADDIN={00000000-0000-0000-0000-000000000000} /SANDBOX", false)]
        public void ExampleHostStartsTheSandboxOnlyForThisAddin(string args, bool sandbox)
        {
            // The add-in's title names the registry key that clsConfiguration reads.
            string strKey = "Software\\" + new clsPWAddin().Title;
            string strOutput;

            using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(strKey + "\\Settings"))
            {
                // 1031 is 0x0407, the value the sandbox case is expected to print as the host
                // language.
                objKey.SetValue("Language", "1031");
            }
            try
            {
                ProcessStartInfo objStart = new ProcessStartInfo("mono", "PWDCHost.exe " + args);

                objStart.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                objStart.UseShellExecute = false;
                objStart.RedirectStandardOutput = true;
                using (Process objProcess = Process.Start(objStart))
                {
                    strOutput = objProcess.StandardOutput.ReadToEnd();
                    objProcess.WaitForExit();
                }
            }
            finally
            {
                // Deleting in finally removes the key even when the process fails to start.
                Registry.CurrentUser.DeleteSubKeyTree(strKey);
            }

            Assert.Contains("ExclusiveAddin: True", strOutput);
            Assert.Contains("SandboxMode: " + sandbox, strOutput);
            Assert.Contains("Status bar shown: " + !sandbox, strOutput);
            Assert.Contains("Menu bar shown: " + !sandbox, strOutput);
            // The trailing newline makes the toolbar list match in full, including the empty case.
            Assert.Contains("Hidden toolbars: " + (sandbox ? "CommunicationToolbar FileToolbar StandardToolbar" : "") + Environment.NewLine, strOutput);
            // In the sandbox the registry language applies. Otherwise the host keeps its 1033.
            Assert.Contains("Language: " + (sandbox ? "1031" : "1033"), strOutput);
            // The add-in's control appears in a dialog window only in the sandbox case.
            Assert.Equal(sandbox, strOutput.Contains("PWDC.ctrlPWDCWpf DialogWindow"));
            Assert.Contains("DoHardwareIdent: True", strOutput);
        }
    }
}
