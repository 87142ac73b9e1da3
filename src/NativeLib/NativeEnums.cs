/***************************************************************************************************
 * 所有 Windows Mobile 5 原生 API 函式
 ***************************************************************************************************/

using System;
namespace NativeLib
{
    #region File Attribute
    /// <summary>
    /// 檔案屬性列舉
    /// </summary>
    public enum FileAttributes
    {
        /// <summary>
        /// Bit values that combine with |. Without [Flags], ToString on a combination prints the
        /// number.
        /// </summary>
        ReadOnly = 0x00000001,
        Hidden = 0x00000002,
        System = 0x00000004,
        Directory = 0x00000010,
        Archive = 0x00000020,
        InRom = 0x00000040,
        Normal = 0x00000080,
        Compressed = 0x00000800,
        RomModule = 0x00002000,
        Encrypted = 0x00004000
    }
    #endregion
    #region RegistryKey
    /// <summary>
    /// 登錄檔 Key 列舉
    /// </summary>
    public enum HKEY : uint
    {
        /// <summary>
        /// Passed as the uint HKey argument of the W32Reg methods.
        /// </summary>
        CLASSES_ROOT = 0x80000000,
        CURRENT_USER = 0x80000001,
        LOCAL_MACHINE = 0x80000002,
        USERS = 0x80000003
    }
    #endregion
    #region DeviceFlags
    /// <summary>
    /// 電源設備旗標列舉
    /// </summary>
    public enum DeviceFlags : uint
    {
        POWER_NAME = 0x00000001,
        POWER_FORCE = 0x00001000,
        POWER_DUMPDW = 0x00002000
    }
    #endregion
    #region DeviceStates
    /// <summary>
    /// 電源設備狀態列舉
    /// </summary>
    public enum DeviceStates
    {
        /// <summary>
        /// D0 to D4 are implicit, each one more than the last: -1 + 1 gives D0 = 0, up to D4 = 4.
        /// PwrDeviceMaximum is 5, one past D4.
        /// </summary>
        PwrDeviceUnspecified = -1, // The device is in an uninitialized power state.
        D0,
        D1,
        D2,
        D3,
        D4,
        PwrDeviceMaximum = 5
    }
    #endregion

}
