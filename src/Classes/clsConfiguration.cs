using Microsoft.Win32;

namespace PWDC.Classes
{
    /// <summary>
    /// The add-in's settings under HKEY_CURRENT_USER\Software\&lt;Title&gt;\Settings
    /// </summary>
    public class clsConfiguration
    {
        private clsPWAddin m_Addin;

        public clsConfiguration(clsPWAddin addin)
        {
            this.m_Addin = addin;
        }

        /// <summary>
        /// The value "Language", else the host's current language (its LCID as text)
        /// </summary>
        public string Language
        {
            get
            {
                using (RegistryKey objKey = Registry.CurrentUser.OpenSubKey("Software\\" + this.m_Addin.Title + "\\" + Consts.CREG_SETTINGS))
                {
                    object objValue = (objKey == null) ? null : objKey.GetValue("Language");

                    return ((objValue == null) ? this.m_Addin.Language.LCID.ToString() : objValue.ToString());
                }
            }
        }
    }
}
