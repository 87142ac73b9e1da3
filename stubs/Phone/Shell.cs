// Stand-in for Microsoft.Phone.Shell: the app's lifetime events, the system tray (drawn by the
// phone's renderer, which is not rebuilt) and the Start screen's tiles, kept for the process's life.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

#pragma warning disable CS0067 // the stand-in phone never sends an app to the background
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore CS0067

        // The phone's part: the app starts, and ends.
        public void Launch()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        public void Close()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public static class SystemTray
    {
        /// <summary>
        /// This does nothing here; on the phone it shows or hides the status bar above the page it
        /// is set on.
        /// </summary>
        public static void SetIsVisible(UIElement element, bool isVisible)
        {
        }
    }

    public class StandardTileData
    {
        public string Title { get; set; }

        public Uri BackgroundImage { get; set; }
    }

    public class ShellTile
    {
        private static readonly List<ShellTile> tiles = new List<ShellTile>();

        private ShellTile(Uri navigationUri, StandardTileData data)
        {
            NavigationUri = navigationUri;
            Data = data;
        }

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get
            {
                return tiles.ToArray();
            }
        }

        public Uri NavigationUri { get; }

        // what the tile shows, for the phone shell
        public StandardTileData Data { get; private set; }

        /// <summary>
        /// Here the tile is only added to the list; on the phone, Create also takes the user to the
        /// Start screen and sends the app to the background.
        /// </summary>
        public static void Create(Uri navigationUri, StandardTileData initialData)
        {
            if (tiles.Any(t => t.NavigationUri == navigationUri))
                throw new InvalidOperationException("A tile for " + navigationUri + " already exists");
            tiles.Add(new ShellTile(navigationUri, initialData));
        }

        public void Update(StandardTileData data)
        {
            Data = data;
        }

        public void Delete()
        {
            tiles.Remove(this);
        }
    }
}
