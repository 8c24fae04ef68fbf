// Stand-in for the host's utility libraries: only the members that the add-in calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PWUtil5
{
    public static class PWDebug
    {
        public static void TraceIn([CallerMemberName] string member = "")
        {
            Trace.WriteLine("In " + member);
        }

        public static void TraceOut([CallerMemberName] string member = "")
        {
            Trace.WriteLine("Out " + member);
        }

        public static void ShowException(Exception ex)
        {
            Console.Error.WriteLine(ex);
        }
    }

    public static class clsGuid
    {
        /// <summary>
        /// A new GUID as text, in braces when asked for
        /// </summary>
        public static string GetGuid(bool braces)
        {
            return (Guid.NewGuid().ToString(braces ? "B" : "D"));
        }
    }

    public static class clsEnumExtensions
    {
        /// <summary>
        /// The value's [Description], else its name
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo objField = value.GetType().GetField(value.ToString());
            DescriptionAttribute objAttribute = (objField == null) ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(objField, typeof(DescriptionAttribute));

            return ((objAttribute == null) ? value.ToString() : objAttribute.Description);
        }
    }
}

namespace PWUtil.Language.Classes
{
    /// <summary>
    /// The texts of one language, read from the INI file &lt;path&gt;/&lt;file name&gt;_&lt;LCID as four hex digits&gt;.lng
    /// with [Section] headers and key=value lines. Where a language has no file, the default
    /// language's file is read.
    /// </summary>
    public class Language
    {
        private string m_Path;
        private string m_FileName;
        private int m_DefaultLCID;
        private Dictionary<string, string> m_Strings;

        public Language(string path, string fileName, string shortName, string languageName, int lcid)
        {
            this.m_Path = path;
            this.m_FileName = fileName;
            this.m_DefaultLCID = lcid;
            this.Load(lcid);
        }

        /// <summary>
        /// The current language
        /// </summary>
        public int LCID { get; private set; }

        public void SetLanguageLCID(Language language)
        {
            this.Load(language.LCID);
        }

        public string GetString(string section, string key, string defaultValue)
        {
            string strValue;

            return (this.m_Strings.TryGetValue(section + "\\" + key, out strValue) ? strValue : defaultValue);
        }

        /// <summary>
        /// Puts the fill items in for %1, %2, …
        /// </summary>
        public static string FillString(string text, params string[] filllist)
        {
            for (int i = filllist.Length - 1; i >= 0; i--)
            {
                text = text.Replace("%" + (i + 1), filllist[i]);
            }

            return (text);
        }

        private void Load(int lcid)
        {
            string strFile = this.GetFileName(lcid);
            string strSection = "";

            this.LCID = lcid;
            this.m_Strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(strFile))
            {
                strFile = this.GetFileName(this.m_DefaultLCID);
            }
            if (File.Exists(strFile))
            {
                foreach (string strRawLine in File.ReadAllLines(strFile))
                {
                    string strLine = strRawLine.Trim();
                    int iPos = strLine.IndexOf('=');

                    if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                    {
                        strSection = strLine.Substring(1, strLine.Length - 2);
                    }
                    else if (iPos > 0)
                    {
                        this.m_Strings[strSection + "\\" + strLine.Substring(0, iPos).Trim()] = strLine.Substring(iPos + 1).Trim();
                    }
                }
            }
        }

        private string GetFileName(int lcid)
        {
            return (Path.Combine(this.m_Path, this.m_FileName + "_" + lcid.ToString("X4") + ".lng"));
        }
    }
}
