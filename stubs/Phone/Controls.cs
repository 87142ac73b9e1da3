// Stand-in for Microsoft.Phone.Controls (the phone's frame and page) and the Silverlight toolkit's
// ToggleSwitch: navigation to a page by its XAML, and a switch that a tap flips.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Finds the page by its XAML's x:Class in the app's assembly, creates it and hands it the query.
        public bool Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            var assembly = Application.Current.GetType().Assembly;
            string type = XamlReader.Find(assembly, parts[0].TrimStart('/'))?.Attribute(XamlReader.X + "Class")?.Value;
            if (type == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs(source, new InvalidOperationException("No page at " + source)));
                return false;
            }

            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(type, true));
            page.NavigationContext = new NavigationContext(parts.Skip(1).SelectMany(query => query.Split('&'))
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => Uri.UnescapeDataString(pair.Length > 1 ? pair[1] : "")));
            Content = page;
            var args = new NavigationEventArgs(source);
            Navigated?.Invoke(this, args);
            page.OnNavigatedTo(args);
            return true;
        }
    }

    public class PhoneApplicationPage : ContentControl
    {
        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }
    }

    public class ToggleSwitch : ContentControl
    {
        private bool? isChecked = false;

        public object Header { get; set; }

        public event EventHandler<RoutedEventArgs> Checked;

        public event EventHandler<RoutedEventArgs> Unchecked;

        public bool? IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs());
            }
        }

        // The phone's part: a finger's tap flips the switch, unless it is disabled.
        public void Tap()
        {
            if (IsEnabled)
                IsChecked = IsChecked != true;
        }
    }
}
