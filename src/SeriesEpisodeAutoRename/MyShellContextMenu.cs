using System;
using Microsoft.Win32;

namespace SeriesEpisodeAutoRename
{
    /// <summary>
    /// Trägt einen Eintrag in das Kontext-Menü des Explorers ein (HKEY_CLASSES_ROOT) bzw. entfernt
    /// ihn wieder.
    /// </summary>
    public class MyShellContextMenu
    {
        public enum ContextMenuFor
        {
            ALLFILES
        }

        private string m_sName;

        public MyShellContextMenu(string sName)
        {
            m_sName = sName;
        }

        private static string GetClassKey(ContextMenuFor cmFor)
        {
            switch (cmFor)
            {
                case ContextMenuFor.ALLFILES:
                    return "*";
                default:
                    throw new ArgumentOutOfRangeException("cmFor");
            }
        }

        /// <summary>
        /// legt <Klasse>\shell\<Name>\command mit dem Befehl als Standardwert an; ein nicht leeres
        /// Icon wird beim Eintrag gesetzt
        /// </summary>
        public void SetContextMenuItem(ContextMenuFor cmFor, string sName, string sCommand, string sIcon)
        {
            using (RegistryKey keyItem = Registry.ClassesRoot.CreateSubKey(GetClassKey(cmFor) + "\\shell\\" + sName))
            {
                if (sIcon != "")
                {
                    keyItem.SetValue("Icon", sIcon);
                }
                using (RegistryKey keyCommand = keyItem.CreateSubKey("command"))
                {
                    keyCommand.SetValue("", sCommand);
                }
            }
        }

        /// <summary>
        /// entfernt den Eintrag; ein leerer Name steht für den im Konstruktor übergebenen
        /// </summary>
        public void RemoveContextMenuItem(ContextMenuFor cmFor, string sName)
        {
            if (sName == "")
            {
                sName = m_sName;
            }
            Registry.ClassesRoot.DeleteSubKeyTree(GetClassKey(cmFor) + "\\shell\\" + sName, false);
        }
    }
}
