/*
 * Checks whether a given folder contains either of two subfolders whose names come from the string
 * table. Each check joins the path and the name and returns Directory.Exists for the result.
 * InstallPath is a plain stored value that stays empty until set.
 */
using System.IO;

namespace AliasEditor
{
    public class DriverChecker
    {
        private string installPath;
        private KmlExporter kmlExporter;

        public DriverChecker()
        {
            installPath = string.Empty;
            kmlExporter = new KmlExporter();
        }

        public string InstallPath
        {
            get { return installPath; }
            set { installPath = value; }
        }

        public bool HasPrimaryDriver(string path)
        {
            bool exists = false;

            // A file, rather than a folder, with that name yields false.
            if (Directory.Exists(Path.Combine(path,
                StringTable.ReadString(31760))))
            {
                exists = true;
            }

            return exists;
        }

        public bool HasSecondaryDriver(string path)
        {
            bool exists = false;

            if (Directory.Exists(Path.Combine(path,
                StringTable.ReadString(31962))))
            {
                exists = true;
            }

            return exists;
        }
    }
}
