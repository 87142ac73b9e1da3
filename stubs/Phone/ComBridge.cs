// Stand-in for the Windows Phone SDK's Microsoft.Phone.InteropServices.ComBridge, the bridge that
// registers a native COM DLL shipped with the app. Here it only checks that the DLL stands beside the app.
using System;
using System.IO;

namespace Microsoft.Phone.InteropServices
{
    public static class ComBridge
    {
        // HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND)
        private const int FileNotFound = unchecked((int)0x80070002);

        public static int RegisterComDll(string componentDllName, Guid classId)
        {
            return File.Exists(Path.Combine(AppContext.BaseDirectory, componentDllName)) ? 0 : FileNotFound;
        }
    }
}
