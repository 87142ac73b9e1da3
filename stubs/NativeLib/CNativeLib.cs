// Stand-in for CNativeLib, the class of the phone's native NativeLib.dll (C++, each method one
// Windows CE call). Files, folders and search go through System.IO; the phone's registry and its
// drivers' power states are tables in memory, kept for the process's life; the phone's browser is
// not rebuilt: opening a URI only prints it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace NativeLib
{
    internal class CNativeLib : INativeInterface
    {
        private const int ErrorSuccess = 0;
        private const int ErrorFileNotFound = 2;
        private const int ErrorInvalidData = 13;
        private const int ErrorInvalidParameter = 87;
        private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// The registry here is one flat table whose key joins the HKEY, the subkey and the value
        /// name, so a value can be set under any subkey without creating that key first.
        /// </summary>
        private static readonly Dictionary<string, object> registry = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, int> devices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "ACC1:", (int)DeviceStates.D0 }
        };
        private static readonly Dictionary<IntPtr, IEnumerator<string>> searches = new Dictionary<IntPtr, IEnumerator<string>>();
        private static int lastHandle;

        // a BOOL: non-zero when the call succeeds
        private static int Try(Action call)
        {
            try
            {
                call();
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int W32CopyFile(string FileName, string NewFileName)
        {
            return Try(() => File.Copy(FileName, NewFileName, true));
        }

        public int W32MoveFile(string FileName, string NewFileName)
        {
            return Try(() => Directory.Move(FileName, NewFileName));
        }

        public int W32DeleteFile(string FileName)
        {
            return File.Exists(FileName) ? Try(() => File.Delete(FileName)) : 0;
        }

        public int W32GetFileAttributes(string FileName, out uint FileAttributes)
        {
            FileAttributes = File.Exists(FileName) || Directory.Exists(FileName) ? (uint)File.GetAttributes(FileName) : uint.MaxValue;
            return FileAttributes == uint.MaxValue ? 0 : 1;
        }

        public int W32SetFileAttributes(string FileName, uint FileAttributes)
        {
            return Try(() => File.SetAttributes(FileName, (System.IO.FileAttributes)FileAttributes));
        }

        public int W32CreateDirectory(string PathName)
        {
            return Directory.Exists(PathName) ? 0 : Try(() => Directory.CreateDirectory(PathName));
        }

        public int W32RemoveDirectory(string PathName)
        {
            return Try(() => Directory.Delete(PathName));
        }

        public int W32FindFirstFile(string PathName, out IntPtr hFile, out string FileName, out uint FileAttributes, out uint FileSize)
        {
            hFile = InvalidHandleValue;
            string folder = Path.GetDirectoryName(PathName);
            IEnumerator<string> entries = null;
            if (Try(() => entries = ((IEnumerable<string>)Directory.GetFileSystemEntries(folder == "" ? "." : folder, Path.GetFileName(PathName))).GetEnumerator()) == 0
                || W32FindNextFile(entries, out FileName, out FileAttributes, out FileSize) == 0)
            {
                FileName = null;
                FileAttributes = FileSize = 0;
                return 0;
            }
            hFile = new IntPtr(++lastHandle);
            searches[hFile] = entries;
            return 1;
        }

        public int W32FindNextFile(IntPtr hFile, out string FileName, out uint FileAttributes, out uint FileSize)
        {
            searches.TryGetValue(hFile, out IEnumerator<string> entries);
            return W32FindNextFile(entries, out FileName, out FileAttributes, out FileSize);
        }

        private int W32FindNextFile(IEnumerator<string> entries, out string FileName, out uint FileAttributes, out uint FileSize)
        {
            FileName = null;
            FileAttributes = FileSize = 0;
            if (entries == null || !entries.MoveNext())
                return 0;
            FileName = Path.GetFileName(entries.Current);
            W32GetFileAttributes(entries.Current, out FileAttributes);
            FileSize = File.Exists(entries.Current) ? (uint)new FileInfo(entries.Current).Length : 0;
            return 1;
        }

        public int W32FindClose(IntPtr hFile)
        {
            return searches.Remove(hFile) ? 1 : 0;
        }

        public int W32CreateProcess(string FileName, string Para)
        {
            return Try(() => Process.Start(FileName, Para ?? "").Dispose());
        }

        public int W32LaunchSessionByUri(string Uri)
        {
            if (!System.Uri.IsWellFormedUriString(Uri, UriKind.Absolute))
                return 0;
            Console.WriteLine("[browser] opens " + Uri);
            return 1;
        }

        // a value's place in the registry: its HKEY, subkey and name
        private static string RegPath(uint HKey, string SubKey, string ValueName)
        {
            return HKey.ToString("X") + "\\" + SubKey + "\\" + ValueName;
        }

        private static int RegGet<T>(uint HKey, string SubKey, string ValueName, out T Value)
        {
            Value = default(T);
            if (!registry.TryGetValue(RegPath(HKey, SubKey, ValueName), out object stored))
                return ErrorFileNotFound;
            if (!(stored is T))
                return ErrorInvalidData;
            Value = (T)stored;
            return ErrorSuccess;
        }

        private static int RegSet(uint HKey, string SubKey, string ValueName, object Value)
        {
            registry[RegPath(HKey, SubKey, ValueName)] = Value;
            return ErrorSuccess;
        }

        public int W32RegGetDWORD(uint HKey, string SubKey, string ValueName, out uint Value)
        {
            return RegGet(HKey, SubKey, ValueName, out Value);
        }

        public int W32RegGetString(uint HKey, string SubKey, string ValueName, out string Value)
        {
            return RegGet(HKey, SubKey, ValueName, out Value);
        }

        public int W32RegSetDWORD(uint HKey, string SubKey, string ValueName, uint Value)
        {
            return RegSet(HKey, SubKey, ValueName, Value);
        }

        public int W32RegSetString(uint HKey, string SubKey, string ValueName, string Value)
        {
            return RegSet(HKey, SubKey, ValueName, Value);
        }

        /// <summary>
        /// DeviceFlags is ignored here and DeviceName is always looked up as given, whereas
        /// GetDevicePower reads its flags, such as POWER_NAME, to learn what kind of name it was
        /// given.
        /// </summary>
        public int W32GetDevicePower(string DeviceName, uint DeviceFlags, out int DeviceState)
        {
            if (devices.TryGetValue(DeviceName, out DeviceState))
                return ErrorSuccess;
            DeviceState = (int)DeviceStates.PwrDeviceUnspecified;
            return ErrorFileNotFound;
        }

        /// <summary>
        /// DeviceFlags is ignored here too; the state is only stored in the table, and no driver is
        /// told of it.
        /// </summary>
        public int W32SetDevicePower(string DeviceName, uint DeviceFlags, int DeviceState)
        {
            if (!devices.ContainsKey(DeviceName))
                return ErrorFileNotFound;
            if (DeviceState < (int)DeviceStates.D0 || DeviceState > (int)DeviceStates.D4)
                return ErrorInvalidParameter;
            devices[DeviceName] = DeviceState;
            return ErrorSuccess;
        }
    }
}
