using System;
using System.Runtime.InteropServices;
using Microsoft.Phone.InteropServices;

namespace NativeLib
{
    /// <summary>
    /// Thin wrapper: each method passes its arguments to the COM object unchanged and returns its
    /// result, with no checks or translation.
    /// </summary>
    public class Native : INative
    {
        #region Constant
        /// <summary>
        /// Class id handed to RegisterComDll with NativeLib.dll; it is not the interface id on
        /// INativeInterface.
        /// </summary>
        private const string m_ComGuid = "194A1FFC-A0D2-4EF7-B830-65BE8BA75526";
        #endregion
        #region Variable
        /// <summary>
        /// Assigned once in the constructor and never replaced; every method calls through it.
        /// </summary>
        private INativeInterface m_Native;
        #endregion

        /// <summary>
        /// Registration runs on every construction, so each new Native repeats it, and construction
        /// itself can throw.
        /// </summary>
        public Native()
        {
            // Any nonzero result counts as failure and stops before the COM object is created.
            if (Microsoft.Phone.InteropServices.ComBridge.RegisterComDll("NativeLib.dll", new Guid(m_ComGuid)) != 0)
            {
                // The nonzero code is discarded; callers get only a plain Exception with this
                // message.
                throw new Exception("Register COM Dll Fail.");
            }

            // Must follow registration. The cast queries for INativeInterface, and an object
            // lacking it makes the cast throw InvalidCastException.
            m_Native = (INativeInterface)new CNativeLib();
        }

        /// <summary>
        /// 複製檔案
        /// </summary>
        /// <param name="FileName">來源檔案名稱</param>
        /// <param name="NewFileName">目的檔案名稱</param>
        public int W32CopyFile(string FileName, string NewFileName)
        {
            return m_Native.W32CopyFile(FileName, NewFileName);
        }

        /// <summary>
        /// 移動檔案或目錄
        /// </summary>
        /// <param name="FileName">原始檔案</param>
        /// <param name="NewFileName">移動後的檔案</param>
        public int W32MoveFile(string FileName, string NewFileName)
        {
            return m_Native.W32MoveFile(FileName, NewFileName);
        }

        /// <summary>
        /// 取得檔案屬性
        /// </summary>
        /// <param name="FileName">檔案名稱</param>
        /// <param name="FileAttributes">回傳檔案屬性</param>
        public int W32GetFileAttributes(string FileName, out uint FileAttributes)
        {
            return m_Native.W32GetFileAttributes(FileName, out FileAttributes);
        }

        /// <summary>
        /// 設定檔案屬性
        /// </summary>
        /// <param name="FileName">檔案名稱</param>
        /// <param name="FileAttributes">檔案屬性</param>
        public int W32SetFileAttributes(string FileName, uint FileAttributes)
        {
            return m_Native.W32SetFileAttributes(FileName, FileAttributes);
        }

        /// <summary>
        /// 刪除檔案
        /// </summary>
        /// <param name="FileName">欲刪除的檔案名稱</param>
        public int W32DeleteFile(string FileName)
        {
            return m_Native.W32DeleteFile(FileName);
        }

        /// <summary>
        /// 建立目錄
        /// </summary>
        /// <param name="PathName">欲建立目錄的名稱</param>
        public int W32CreateDirectory(string PathName)
        {
            return m_Native.W32CreateDirectory(PathName);
        }

        /// <summary>
        /// 刪除目錄
        /// </summary>
        /// <param name="PathName">欲刪除目錄的名稱</param>
        public int W32RemoveDirectory(string PathName)
        {
            return m_Native.W32RemoveDirectory(PathName);
        }

        /// <summary>
        /// 找尋指定的目錄底下有無該檔案
        /// </summary>
        /// <param name="PathName">路徑</param>
        /// <param name="hFile">回傳搜尋到的 Handle，可用於繼續搜尋</param>
        /// <param name="FileName">回傳檔案名稱</param>
        /// <param name="FileAttributes">回傳檔案屬性</param>
        /// <param name="FileSize">回傳檔案大小</param>
        public int W32FindFirstFile(string PathName, out IntPtr hFile, out string FileName, out uint FileAttributes, out uint FileSize)
        {
            // The hFile returned here feeds W32FindNextFile and must end with one W32FindClose.
            return m_Native.W32FindFirstFile(PathName, out hFile, out FileName, out FileAttributes, out FileSize);
        }

        /// <summary>
        /// 找尋指定的目錄底下有無該檔案
        /// </summary>
        /// <param name="hFile">W32FindFIrstFile 回傳的 Handle</param>
        /// <param name="FileName">回傳檔案名稱</param>
        /// <param name="FileAttributes">回傳檔案屬性</param>
        /// <param name="FileSize">回傳檔案大小</param>
        public int W32FindNextFile(IntPtr hFile, out string FileName, out uint FileAttributes, out uint FileSize)
        {
            return m_Native.W32FindNextFile(hFile, out FileName, out FileAttributes, out FileSize);
        }

        /// <summary>
        /// 結束搜尋
        /// </summary>
        /// <param name="hFile">W32FindFirstFile 回傳的 Handle</param>
        public int W32FindClose(IntPtr hFile)
        {
            // Call once per handle from W32FindFirstFile, after the last W32FindNextFile.
            return m_Native.W32FindClose(hFile);
        }

        /// <summary>
        /// 執行檔案
        /// </summary>
        /// <param name="FileName">欲執行的檔案名稱</param>
        /// <param name="Para">系統參數，如執行檔的命令行</param>
        public int W32CreateProcess(string FileName, string Para)
        {
            return m_Native.W32CreateProcess(FileName, Para);
        }

        /// <summary>
        /// 啟動瀏覽器
        /// </summary>
        /// <param name="Uri">所啟動瀏覽器的網址</param>
        public int W32LaunchSessionByUri(string Uri)
        {
            return m_Native.W32LaunchSessionByUri(Uri);
        }

        /// <summary>
        /// 取得指定的 DWORD 註冊表值
        /// </summary>
        /// <param name="HKey">欲讀取的 Kegy</param>
        /// <param name="SubKey">欲讀取的 SubKey 路徑</param>
        /// <param name="ValueName">欲讀取的 Value 名稱</param>
        /// <param name="Value">回傳讀到的 Value</param>
        public int W32RegGetDWORD(uint HKey, string SubKey, string ValueName, out uint Value)
        {
            // HKey takes an HKEY value cast to uint, e.g. (uint)HKEY.LOCAL_MACHINE = 0x80000002.
            return m_Native.W32RegGetDWORD(HKey, SubKey, ValueName, out Value);
        }

        /// <summary>
        /// 取得指定的 STRING 註冊表值
        /// </summary>
        /// <param name="HKey">欲讀取的 Kegy</param>
        /// <param name="SubKey">欲讀取的 SubKey 路徑</param>
        /// <param name="ValueName">欲讀取的 Value 名稱</param>
        /// <param name="Value">回傳讀到的 Value</param>
        public int W32RegGetString(uint HKey, string SubKey, string ValueName, out string Value)
        {
            return m_Native.W32RegGetString(HKey, SubKey, ValueName, out Value);
        }

        /// <summary>
        /// 設定指定的 DWORD 註冊表值
        /// </summary>
        /// <param name="HKey">欲設定的 Kegy</param>
        /// <param name="SubKey">欲設定的 SubKey 路徑</param>
        /// <param name="ValueName">欲設定的 Value 名稱</param>
        /// <param name="Value">欲設定的的值</param>
        public int W32RegSetDWORD(uint HKey, string SubKey, string ValueName, uint Value)
        {
            return m_Native.W32RegSetDWORD(HKey, SubKey, ValueName, Value);
        }

        /// <summary>
        /// 設定指定的 STRING 註冊表值
        /// </summary>
        /// <param name="HKey">欲設定的 Kegy</param>
        /// <param name="SubKey">欲設定的 SubKey 路徑</param>
        /// <param name="ValueName">欲設定的 Value 名稱</param>
        /// <param name="Value">欲設定的的值</param>
        public int W32RegSetString(uint HKey, string SubKey, string ValueName, string Value)
        {
            return m_Native.W32RegSetString(HKey, SubKey, ValueName, Value);
        }

        /// <summary>
        /// 取得系統設備的電源狀態
        /// </summary>
        /// <param name="DeviceName">設備名稱</param>
        /// <param name="DeviceFlags">設備 Flags 必須是 POWER_NAME</param>
        /// <param name="DeviceState">回傳設備的電源狀態</param>
        public int W32GetDevicePower(string DeviceName, uint DeviceFlags, out int DeviceState)
        {
            // DeviceFlags takes a DeviceFlags value cast to uint. DeviceState comes back as a raw
            // int; compare it against DeviceStates values cast to int.
            return m_Native.W32GetDevicePower(DeviceName, DeviceFlags, out DeviceState);
        }

        /// <summary>
        /// 設定系統設備的電源狀態
        /// </summary>
        /// <param name="DeviceName">設備名稱</param>
        /// <param name="DeviceFlags">設備 Flags 必須是 POWER_NAME</param>
        /// <param name="DeviceState">設定設備的電源狀態</param>
        public int W32SetDevicePower(string DeviceName, uint DeviceFlags, int DeviceState)
        {
            // DeviceState is a plain int, so pass (int)DeviceStates.D0 and the like. The value is
            // not range checked here.
            return m_Native.W32SetDevicePower(DeviceName, DeviceFlags, DeviceState);
        }
    }
}
