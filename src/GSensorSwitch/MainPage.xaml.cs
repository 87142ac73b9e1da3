/*
 * Shows two toggles: one switches the power of the device named "ACC1:" through the native COM
 * wrapper, the other pins a Start tile. The tile's URI carries Action=FastSwitch, so launching
 * from the tile flips the device power and then throws ExitException instead of staying on the
 * page. Power is read as a DeviceStates value, where D4 counts as off and every other value counts
 * as on. Each change rewrites the toggle label and refreshes any pinned tile's image and title.
 * Native calls that throw are written to the console and otherwise swallowed.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Linq;
using Microsoft.Phone.Shell;
using NativeLib;

namespace GSensorSwitch
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Used both to find the pinned tile among ShellTile.ActiveTiles and as the target the tile
        /// launches, so the two must stay identical.
        /// </summary>
        private static readonly Uri FastSwitch = new Uri("/MainPage.xaml?Action=FastSwitch", UriKind.Relative);
        private INative native;

        // 建構函式
        public MainPage()
        {
            InitializeComponent();
            // The Native constructor throws if registering the COM DLL fails, so the page cannot
            // be built without the native library.
            native = new Native();
            GSensorToggle.IsChecked = IsAccOn();
            PinToStartToggle.IsChecked = IsPinToStart();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (NavigationContext.QueryString.ContainsKey("Action"))
            {
                string action = NavigationContext.QueryString["Action"];
                // Any other Action value, or none at all, leaves the page to display normally.
                if (action == "FastSwitch")
                {
                    if (IsAccOn())
                    {
                        AccOff();
                    }
                    else
                    {
                        AccOn();
                    }

                    // this will throw exception and exit app
                    throw new ExitException();
                }
            }
        }

        private void GSensorToggle_Checked(object sender, RoutedEventArgs e)
        {
            AccOn();
        }

        private void GSensorToggle_Unchecked(object sender, RoutedEventArgs e)
        {
            AccOff();
        }

        private StandardTileData GetTileData()
        {
            StandardTileData tileData = new StandardTileData()
            {
                Title = Resource.AppName
            };

            // For example, an AppName of "GSensor" and a device not in D4 give the title "GSensor
            // " followed by Resource.On, with the GSensorOn image.
            if (IsAccOn())
            {
                tileData.BackgroundImage = new Uri("Resources/img/GSensorOn.png", UriKind.Relative);
                tileData.Title += " " + Resource.On;
            }
            else
            {
                tileData.BackgroundImage = new Uri("Resources/img/GSensorOff.png", UriKind.Relative);
                tileData.Title += " " + Resource.Off;
            }

            return tileData;
        }

        private void UpdateTileData()
        {
            // Returns null when nothing is pinned, so power changes then touch only the page.
            ShellTile tile = ShellTile.ActiveTiles.FirstOrDefault(t => t.NavigationUri == FastSwitch);
            if (tile != null)
            {
                tile.Update(GetTileData());
            }
        }

        private bool IsPinToStart()
        {
            if (ShellTile.ActiveTiles.Count(t => t.NavigationUri == FastSwitch) > 0)
                return true;
            else
                return false;
        }

        private void PinToStart()
        {
            ShellTile.Create(FastSwitch, GetTileData());
        }

        private bool IsAccOn()
        {
            // A failed read returns PwrDeviceUnspecified, which is not D4, so a read failure
            // reports the device as on.
            if (GetAccDevState() == DeviceStates.D4)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void AccOn()
        {
            SetAccDevState(DeviceStates.D0);
            GSensorToggle.Content = Resource.On;
            UpdateTileData();
        }

        private void AccOff()
        {
            SetAccDevState(DeviceStates.D4);
            GSensorToggle.Content = Resource.Off;
            UpdateTileData();
        }

        private DeviceStates GetAccDevState()
        {
            int state;
            try
            {
                // Only a thrown exception counts as failure here; the call's int result is not
                // examined.
                native.W32GetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, out state);
                return (DeviceStates)state;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return DeviceStates.PwrDeviceUnspecified;
            }
        }

        private void SetAccDevState(DeviceStates state)
        {
            try
            {
                native.W32SetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, (int)state);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        private void PinToStartToggle_Checked(object sender, RoutedEventArgs e)
        {
            // Checks first so that a second tile with the same URI is not created.
            if (!IsPinToStart())
            {
                PinToStart();
            }

            // Once pinned, the toggle is disabled, so this page offers no way to unpin. The
            // Unchecked handler only changes the label.
            PinToStartToggle.IsEnabled = false;
            PinToStartToggle.Content = Resource.On;
        }

        private void PinToStartToggle_Unchecked(object sender, RoutedEventArgs e)
        {
            PinToStartToggle.Content = Resource.Off;
        }
    }

    public class ExitException : Exception
    {
    }
}
