// Stand-in for the phone's shell: it starts GSensorSwitch as the phone does (App, then Launching,
// then the manifest's first page or the URI given on the command line, as a tile gives it), prints
// the screen as text (the page, ACC1:'s power state, the Start screen's tiles) and takes commands
// from standard input: tap <control>, open [uri] (the app anew, as a tile opens it), quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using NativeLib;

static class Program
{
    private static GSensorSwitch.App app;

    static void Main(string[] args)
    {
        XElement task = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"))
            .Descendants().First(e => e.Name.LocalName == "DefaultTask");
        string start = "/" + task.Attribute("NavigationPage").Value;
        Open(args.Length > 0 ? args[0] : start);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            if (command == "tap" && words.Length > 1)
                Tap(words[1]);
            else if (command == "open")
                Open(words.Length > 1 ? words[1] : start);
            else if (command == "quit")
                break;
            else
                Console.WriteLine("commands: tap <control>, open [uri], quit");
        }
        if (app != null)
            Run(PhoneApplicationService.Current.Close);
    }

    /// <summary>
    /// A running app is replaced without Deactivated or Closing being raised; on the phone, leaving
    /// the app for the Start screen raises Deactivated before a tile starts a new instance.
    /// </summary>
    static void Open(string uri)
    {
        Console.WriteLine("open " + uri);
        Run(() =>
        {
            app = new GSensorSwitch.App();
            PhoneApplicationService.Current.Launch();
            if (!app.RootFrame.Navigate(new Uri(uri, UriKind.Relative)))
                Console.WriteLine("navigation failed: no page at " + uri);
        });
        Show();
    }

    static void Tap(string name)
    {
        Console.WriteLine("tap " + name);
        ToggleSwitch toggle = Elements(app?.RootVisual).OfType<ToggleSwitch>().FirstOrDefault(t => t.Name == name);
        if (toggle == null)
            Console.WriteLine("no switch named " + name + " on the screen");
        else
            Run(toggle.Tap);
        Show();
    }

    // An exception that escapes the app goes to Application.UnhandledException and, unhandled, ends the app.
    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            if (!Application.Current.RaiseUnhandledException(exception))
            {
                app = null;
                Console.WriteLine("the app has ended: " + exception.GetType().FullName + ": " + exception.GetBaseException().Message);
            }
        }
    }

    static void Show()
    {
        Console.WriteLine("+--- screen");
        if (app == null)
            Console.WriteLine("| (the app is not running)");
        foreach (object element in Elements(app?.RootVisual))
        {
            if (element is TextBlock text)
                Console.WriteLine("| " + text.Text);
            else if (element is ToggleSwitch toggle)
                Console.WriteLine("| [" + toggle.Name + "] " + toggle.Header + ": " + toggle.Content
                    + " (checked: " + toggle.IsChecked + ", enabled: " + toggle.IsEnabled + ")");
        }
        // The phone's screen shows no power state; the stub prints ACC1:'s state from CNativeLib's
        // in-memory table so the effect of a tap can be seen.
        new Native().W32GetDevicePower("ACC1:", (uint)DeviceFlags.POWER_NAME, out int state);
        Console.WriteLine("+--- ACC1: " + (DeviceStates)state);
        Console.WriteLine("+--- Start: " + ShellTile.ActiveTiles.Count() + " tile(s)");
        foreach (ShellTile tile in ShellTile.ActiveTiles)
            Console.WriteLine("| tile " + tile.NavigationUri + ": \"" + tile.Data.Title + "\", image " + tile.Data.BackgroundImage);
    }

    static IEnumerable<object> Elements(object element)
    {
        if (element == null)
            yield break;
        yield return element;
        IEnumerable<object> children = element is Panel panel ? panel.Children
            : element is ContentControl control ? new[] { control.Content } : Enumerable.Empty<object>();
        foreach (object child in children.SelectMany(Elements))
            yield return child;
    }
}
