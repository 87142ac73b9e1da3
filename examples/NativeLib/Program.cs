// NativeLib's example: every call of the library through new Native(), in the folder named on the
// command line, on the file named after it.
using System;
using System.IO;
using NativeLib;
using FileAttributes = NativeLib.FileAttributes;

/// <summary>
/// Runs each INative call once, in an order where each step needs the one before it, and prints
/// each result with Show.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // Both the folder and the file are needed; a third argument, the program to start, is
        // optional.
        if (args.Length < 2)
        {
            Console.WriteLine("usage: NativeLibExample <folder> <file> [program to start]");
            return;
        }
        INative native = new Native();
        // The calls work in a new NativeLibExample subfolder, which must be empty again when
        // W32RemoveDirectory runs at the end, so the moved file is deleted first.
        string folder = Path.Combine(args[0], "NativeLibExample");
        // The copy and the moved file keep the given file's extension, e.g. photo.jpg gives
        // copy.jpg and moved.jpg.
        string copy = Path.Combine(folder, "copy" + Path.GetExtension(args[1]));
        string moved = Path.Combine(folder, "moved" + Path.GetExtension(args[1]));
        uint attributes, size;
        string name;
        IntPtr search;

        Show("W32CreateDirectory " + folder, native.W32CreateDirectory(folder));
        Show("W32CopyFile " + args[1] + " -> " + copy, native.W32CopyFile(args[1], copy));
        Show("W32MoveFile " + copy + " -> " + moved, native.W32MoveFile(copy, moved));
        Show("W32GetFileAttributes " + moved, native.W32GetFileAttributes(moved, out attributes), (FileAttributes)attributes);
        Show("W32SetFileAttributes ReadOnly", native.W32SetFileAttributes(moved, (uint)FileAttributes.ReadOnly));
        Show("W32GetFileAttributes " + moved, native.W32GetFileAttributes(moved, out attributes), (FileAttributes)attributes);
        // Lists the given folder itself while the NativeLibExample subfolder still exists, so the
        // subfolder is among the entries shown.
        Show("W32FindFirstFile " + Path.Combine(args[0], "*"), native.W32FindFirstFile(Path.Combine(args[0], "*"), out search, out name, out attributes, out size), name, (FileAttributes)attributes, size + " bytes");
        // found counts the entry that W32FindFirstFile handed back; each nonzero W32FindNextFile
        // adds one, and the total is stored in the registry below.
        uint found = 1;
        for (; native.W32FindNextFile(search, out name, out attributes, out size) != 0; found++)
            Show("W32FindNextFile", 1, name, (FileAttributes)attributes, size + " bytes");
        Show("W32FindClose", native.W32FindClose(search));
        // Clears the ReadOnly set above before the file is deleted.
        Show("W32SetFileAttributes Normal", native.W32SetFileAttributes(moved, (uint)FileAttributes.Normal));
        Show("W32DeleteFile " + moved, native.W32DeleteFile(moved));
        Show("W32RemoveDirectory " + folder, native.W32RemoveDirectory(folder));

        uint dword;
        string text;
        // Unlike the file calls, which give 1 on success, the registry and device power calls give
        // 0 on success, as NativeTests asserts.
        Show("W32RegSetDWORD HKCU\\Software\\NativeLibExample\\Found", native.W32RegSetDWORD((uint)HKEY.CURRENT_USER, "Software\\NativeLibExample", "Found", found), found);
        Show("W32RegGetDWORD HKCU\\Software\\NativeLibExample\\Found", native.W32RegGetDWORD((uint)HKEY.CURRENT_USER, "Software\\NativeLibExample", "Found", out dword), dword);
        Show("W32RegSetString HKCU\\Software\\NativeLibExample\\File", native.W32RegSetString((uint)HKEY.CURRENT_USER, "Software\\NativeLibExample", "File", args[1]), args[1]);
        Show("W32RegGetString HKCU\\Software\\NativeLibExample\\File", native.W32RegGetString((uint)HKEY.CURRENT_USER, "Software\\NativeLibExample", "File", out text), text);

        // Without a third argument, echo is started with the file name as its command line.
        string program = args.Length > 2 ? args[2] : "echo";
        Show("W32CreateProcess " + program + " " + args[1], native.W32CreateProcess(program, args[1]));
        Show("W32LaunchSessionByUri", native.W32LaunchSessionByUri(new Uri(Path.GetFullPath(args[1])).AbsoluteUri));

        int state;
        // Reads the ACC1: device's power state, sets it to D4 and reads it again to show the
        // change.
        Show("W32GetDevicePower ACC1:", native.W32GetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, out state), (DeviceStates)state);
        Show("W32SetDevicePower ACC1: D4", native.W32SetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, (int)DeviceStates.D4));
        Show("W32GetDevicePower ACC1:", native.W32GetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, out state), (DeviceStates)state);
    }

    /// <summary>
    /// Prints the call, its result and any outputs after a colon, e.g. Show("X", 1, "a", 3) prints
    /// X = 1: a, 3.
    /// </summary>
    static void Show(string call, int result, params object[] outputs)
    {
        Console.WriteLine(call + " = " + result + (outputs.Length > 0 ? ": " + string.Join(", ", outputs) : ""));
    }
}
