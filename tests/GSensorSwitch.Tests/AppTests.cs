/*
 * Drives the GSensorSwitch app through its main page, as a phone would: each test sets the ACC1:
 * power state, opens the page through a new App's frame, taps toggles and checks the page, the
 * device's power and the Start tiles. The sensor counts as off only at D4, and a pinned tile with
 * the FastSwitch URI shows the current state in its title and image. Opening the FastSwitch URI
 * flips the sensor and ends in ExitException instead of showing the page.
 */
using System;
using System.Linq;
using Microsoft.Phone.Shell;
using NativeLib;
using Xunit;

namespace GSensorSwitch.Tests
{
    public class AppTests
    {
        private const string FastSwitch = "/MainPage.xaml?Action=FastSwitch";
        private readonly INative native = new Native();

        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with no tiles; the device
        /// power is set by each test itself.
        /// </summary>
        public AppTests()
        {
            foreach (ShellTile tile in ShellTile.ActiveTiles)
                tile.Delete();
        }

        /// <summary>
        /// A new App each time, so the page reads its state again from the device and the tiles
        /// rather than from an earlier page; an exception from the page's navigation goes up to the
        /// caller.
        /// </summary>
        private static MainPage Open(string uri)
        {
            var app = new App();
            app.RootFrame.Navigate(new Uri(uri, UriKind.Relative));
            return (MainPage)app.RootFrame.Content;
        }

        private DeviceStates Acc
        {
            get
            {
                native.W32GetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, out int state);
                return (DeviceStates)state;
            }
            set
            {
                native.W32SetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, (int)value);
            }
        }

        /// <summary>
        /// Single also checks that exactly one tile has the FastSwitch URI; it throws on none or
        /// more.
        /// </summary>
        private static StandardTileData Tile()
        {
            return ShellTile.ActiveTiles.Single(t => t.NavigationUri.OriginalString == FastSwitch).Data;
        }

        [Theory]
        [InlineData(DeviceStates.D2, true)]
        [InlineData(DeviceStates.D4, false)]
        public void LaunchShowsTheSettingsAndTheSensorOffOnlyAtD4(DeviceStates state, bool on)
        {
            Acc = state;
            MainPage page = Open("/MainPage.xaml");

            Assert.Equal("GSensor Switch", page.ApplicationTitle.Text);
            Assert.Equal("settings", page.PageTitle.Text);
            Assert.Equal("Pin to Start", page.PinToStartToggle.Header);
            Assert.Equal(on, page.GSensorToggle.IsChecked);
            Assert.False(page.PinToStartToggle.IsChecked);
        }

        [Fact]
        public void SwitchingSetsTheSensorAndUpdatesOnlyAPinnedTile()
        {
            Acc = DeviceStates.D0;
            MainPage page = Open("/MainPage.xaml");

            // Without a pinned tile, switching the sensor makes no tile.
            page.GSensorToggle.Tap();
            Assert.Equal(DeviceStates.D4, Acc);
            Assert.Equal("Off", page.GSensorToggle.Content);
            Assert.Empty(ShellTile.ActiveTiles);

            page.PinToStartToggle.Tap();
            page.GSensorToggle.Tap();
            Assert.Equal(DeviceStates.D0, Acc);
            Assert.Equal("On", page.GSensorToggle.Content);
            Assert.Equal("GSensor Switch On", Tile().Title);
            Assert.Equal("Resources/img/GSensorOn.png", Tile().BackgroundImage.OriginalString);
        }

        [Fact]
        public void PinningMakesOneTileAndDisablesTheToggle()
        {
            Acc = DeviceStates.D4;
            MainPage page = Open("/MainPage.xaml");

            page.PinToStartToggle.Tap();
            Assert.Equal("GSensor Switch Off", Tile().Title);
            Assert.Equal("Resources/img/GSensorOff.png", Tile().BackgroundImage.OriginalString);
            Assert.False(page.PinToStartToggle.IsEnabled);
            Assert.Equal("On", page.PinToStartToggle.Content);

            // Reopening finds the existing tile: the toggle is checked and disabled, and no second
            // tile is made.
            page = Open("/MainPage.xaml");
            Assert.True(page.PinToStartToggle.IsChecked);
            Assert.False(page.PinToStartToggle.IsEnabled);
            Assert.Single(ShellTile.ActiveTiles);
        }

        [Fact]
        public void FastSwitchFlipsTheSensorUpdatesTheTileAndExits()
        {
            Acc = DeviceStates.D0;
            Open("/MainPage.xaml").PinToStartToggle.Tap();

            // Each FastSwitch open flips the state, D0 to D4 here and back to D0 below, and
            // updates the pinned tile.
            Assert.Throws<ExitException>(() => Open(FastSwitch));
            Assert.Equal(DeviceStates.D4, Acc);
            Assert.Equal("GSensor Switch Off", Tile().Title);
            Assert.False(Open("/MainPage.xaml").GSensorToggle.IsChecked);

            Assert.Throws<ExitException>(() => Open(FastSwitch));
            Assert.Equal(DeviceStates.D0, Acc);
        }
    }
}
