using System;
using System.Collections.Generic;

namespace PWDC.Classes.CommandLine
{
    /// <summary>
    /// The entries of the process's command line. An entry is /NAME or /NAME=VALUE; a leading -
    /// counts as /.
    /// </summary>
    public class clsCmdLine
    {
        private List<clsCmdLineEntry> m_Entries = new List<clsCmdLineEntry>();

        public clsCmdLine()
        {
            string[] strArgs = Environment.GetCommandLineArgs();

            // The first argument is the program itself
            for (int i = 1; i < strArgs.Length; i++)
            {
                if (strArgs[i].StartsWith("/") || strArgs[i].StartsWith("-"))
                {
                    this.m_Entries.Add(new clsCmdLineEntry(strArgs[i].Substring(1)));
                }
            }
        }

        /// <summary>
        /// The entry of that name, ignoring case, or null
        /// </summary>
        public clsCmdLineEntry GetCmdLineEntry(string name)
        {
            return (this.m_Entries.Find(objEntry => string.Equals(objEntry.Name, name, StringComparison.OrdinalIgnoreCase)));
        }
    }

    /// <summary>
    /// One command-line entry: NAME or NAME=VALUE
    /// </summary>
    public class clsCmdLineEntry
    {
        public clsCmdLineEntry(string entry)
        {
            int iPos = entry.IndexOf('=');

            this.Name = (iPos < 0) ? entry : entry.Substring(0, iPos);
            this.Value = (iPos < 0) ? null : entry.Substring(iPos + 1);
        }

        public string Name { get; private set; }

        /// <summary>
        /// The text after the first '=', null without one
        /// </summary>
        public string Value { get; private set; }
    }
}
