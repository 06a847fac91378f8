using System;

namespace ShellLib
{
    /// <summary>
    /// fügt Dateien der Liste der zuletzt verwendeten Dokumente hinzu bzw. leert diese
    /// </summary>
    public class ShellAddRecent
    {
        /// <summary>
        /// Flags for SHAddToRecentDocs. SHARD_PATHW passes the path as a Unicode string.
        /// </summary>
        public enum ShellAddRecentDocs
        {
            SHARD_PIDL = 0x00000001,
            SHARD_PATHA = 0x00000002,
            SHARD_PATHW = 0x00000003
        }

        public static void AddToList(string path)
        {
            ShellApi.SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PATHW, path);
        }

        public static void ClearList()
        {
            // A null item with SHARD_PIDL clears the recent documents list.
            ShellApi.SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PIDL, IntPtr.Zero);
        }
    }
}
