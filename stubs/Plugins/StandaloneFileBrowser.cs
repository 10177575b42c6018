// Stand-in for the StandaloneFileBrowser plug-in (SFB): the host answers the open-file dialog.
using UnityEngine;

namespace SFB
{
    public static class StandaloneFileBrowser
    {
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            string path = Host.FileDialog?.Invoke(title);
            return string.IsNullOrEmpty(path) ? new string[0] : new[] { path };
        }
    }
}
