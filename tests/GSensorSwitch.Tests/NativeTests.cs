/*
 * Checks each INative call against its effect on a fresh temporary folder, the registry and the
 * device power states. File calls give 1 on success and 0 on failure, while registry and device
 * power calls give 0 on success and 2 for a name that does not exist. xUnit creates one instance
 * per test, so each test gets its own folder, deleted with all its contents by Dispose afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NativeLib;
using Xunit;

// The phone's registry, drivers and tiles are one per process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GSensorSwitch.Tests
{
    public class NativeTests : IDisposable
    {
        private readonly INative native = new Native();
        /// <summary>
        /// Created anew for each test; names from PathOf all point inside it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("NativeTests").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(folder, name);
        }

        [Fact]
        public void FilesAreCopiedMovedGivenAttributesAndDeleted()
        {
            File.WriteAllText(PathOf("a.txt"), "abc");
            Assert.Equal(1, native.W32CopyFile(PathOf("a.txt"), PathOf("b.txt")));
            Assert.Equal(1, native.W32MoveFile(PathOf("b.txt"), PathOf("c.txt")));
            Assert.Equal("abc", File.ReadAllText(PathOf("c.txt")));
            // The move leaves no file under its old name.
            Assert.False(File.Exists(PathOf("b.txt")));

            // Set to Normal again before the delete, as the example program does.
            Assert.Equal(1, native.W32SetFileAttributes(PathOf("c.txt"), (uint)NativeLib.FileAttributes.ReadOnly));
            Assert.Equal(1, native.W32GetFileAttributes(PathOf("c.txt"), out uint attributes));
            Assert.Equal((uint)NativeLib.FileAttributes.ReadOnly, attributes);
            Assert.Equal(1, native.W32SetFileAttributes(PathOf("c.txt"), (uint)NativeLib.FileAttributes.Normal));

            Assert.Equal(1, native.W32DeleteFile(PathOf("c.txt")));
            Assert.False(File.Exists(PathOf("c.txt")));
        }

        [Fact]
        public void AMissingFileFails()
        {
            Assert.Equal(0, native.W32CopyFile(PathOf("none"), PathOf("b.txt")));
            Assert.Equal(0, native.W32MoveFile(PathOf("none"), PathOf("b.txt")));
            Assert.Equal(0, native.W32DeleteFile(PathOf("none")));
            // On failure the attributes come back with every bit set, uint.MaxValue, not zero.
            Assert.Equal(0, native.W32GetFileAttributes(PathOf("none"), out uint attributes));
            Assert.Equal(uint.MaxValue, attributes);
        }

        [Fact]
        public void FoldersAreCreatedAndRemoved()
        {
            Assert.Equal(1, native.W32CreateDirectory(PathOf("sub")));
            Assert.Equal(1, native.W32GetFileAttributes(PathOf("sub"), out uint attributes));
            // Only the Directory bit is compared, since other attribute bits may be set alongside
            // it.
            Assert.Equal((uint)NativeLib.FileAttributes.Directory, attributes & (uint)NativeLib.FileAttributes.Directory);
            // Creating a folder that already exists fails.
            Assert.Equal(0, native.W32CreateDirectory(PathOf("sub")));
            Assert.Equal(1, native.W32RemoveDirectory(PathOf("sub")));
            Assert.False(Directory.Exists(PathOf("sub")));
        }

        [Fact]
        public void ASearchHandsBackEachMatchThenNoMatch()
        {
            File.WriteAllText(PathOf("one.txt"), "1");
            File.WriteAllText(PathOf("two.txt"), "22");
            File.WriteAllText(PathOf("other.dat"), "333");

            // *.txt matches one.txt and two.txt but not other.dat.
            Assert.Equal(1, native.W32FindFirstFile(PathOf("*.txt"), out IntPtr search, out string first, out _, out uint firstSize));
            Assert.Equal(1, native.W32FindNextFile(search, out string second, out _, out uint secondSize));
            // After the two matches the search gives 0, and the handle is still closed with
            // W32FindClose.
            Assert.Equal(0, native.W32FindNextFile(search, out _, out _, out _));
            Assert.Equal(1, native.W32FindClose(search));
            // The order of matches is not assumed: the pairs are sorted first; sizes are byte
            // counts, 1 and 2 for the texts written.
            Assert.Equal(new[] { "one.txt:1", "two.txt:2" }, new[] { first + ":" + firstSize, second + ":" + secondSize }.OrderBy(s => s));

            Assert.Equal(0, native.W32FindFirstFile(PathOf("*.none"), out search, out _, out _, out _));
            // A search with no match hands back a handle of -1.
            Assert.Equal(new IntPtr(-1), search);
        }

        [Fact]
        public void AProgramStartsWithItsCommandLineAndAUriOpens()
        {
            // The process runs on its own, so the test polls every 50 ms for up to 10 seconds
            // until its output file appears.
            Assert.Equal(1, native.W32CreateProcess("sh", "-c \"echo started > '" + PathOf("out.txt") + "'\""));
            var clock = Stopwatch.StartNew();
            while (!File.Exists(PathOf("out.txt")) && clock.Elapsed < TimeSpan.FromSeconds(10))
                System.Threading.Thread.Sleep(50);
            Assert.True(File.Exists(PathOf("out.txt")));
            // A program that cannot be found gives 0.
            Assert.Equal(0, native.W32CreateProcess(PathOf("no-such-program"), ""));

            Assert.Equal(1, native.W32LaunchSessionByUri("http://localhost/"));
            // A string that is not a well-formed URI gives 0.
            Assert.Equal(0, native.W32LaunchSessionByUri("not a uri"));
        }

        [Fact]
        public void RegistryValuesAreSetAndRead()
        {
            uint key = (uint)HKEY.LOCAL_MACHINE;
            Assert.Equal(0, native.W32RegSetDWORD(key, "Software\\Tests", "Number", 42));
            Assert.Equal(0, native.W32RegSetString(key, "Software\\Tests", "Text", "forty-two"));
            Assert.Equal(0, native.W32RegGetDWORD(key, "Software\\Tests", "Number", out uint number));
            Assert.Equal(0, native.W32RegGetString(key, "Software\\Tests", "Text", out string text));
            Assert.Equal(42u, number);
            Assert.Equal("forty-two", text);

            // A value name never set gives 2.
            Assert.Equal(2, native.W32RegGetDWORD(key, "Software\\Tests", "Never", out _));
            // The same key and name under CURRENT_USER give 2, so each hive keeps its own values.
            Assert.Equal(2, native.W32RegGetString((uint)HKEY.CURRENT_USER, "Software\\Tests", "Text", out _));
        }

        [Fact]
        public void DevicePowerIsSetAndRead()
        {
            uint flags = (uint)DeviceFlags.POWER_NAME;
            Assert.Equal(0, native.W32SetDevicePower("ACC1:", flags, (int)DeviceStates.D4));
            Assert.Equal(0, native.W32GetDevicePower("ACC1:", flags, out int state));
            Assert.Equal(DeviceStates.D4, (DeviceStates)state);

            // The unknown device NONE: gives 2 for reading and setting alike.
            Assert.Equal(2, native.W32GetDevicePower("NONE:", flags, out _));
            Assert.Equal(2, native.W32SetDevicePower("NONE:", flags, (int)DeviceStates.D0));
        }
    }
}
