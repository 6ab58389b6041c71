/*
 * Runs one scripted session against a host and a plug-in. It starts the plug-in and registers
 * console handlers for four window events. It then creates, activates, moves and closes windows,
 * shows a hint window with one action link, registers and opens an options page, and shuts the
 * plug-in down. Every step prints to the console, so the session is checked by reading the output.
 */
using System;
using System.Windows.Forms;
using DevExpress.CodeRush.Core;
using EnvDTE;
using Host;

namespace Example
{
    /// <summary>An options page the example registers.</summary>
    public class ExamplePage : OptionsPage
    {
        /// <summary>
        /// The verbatim string keeps the backslash literal, giving a two-level category name.
        /// </summary>
        public static string GetCategory() => @"Example\Editor";
        public static string GetPageName() => "Colors";

        public ExamplePage()
        {
            Controls.Add(new Label { Text = "Colors of the example", AutoSize = true });
        }
    }

    /// <summary>
    /// Plays the host IDE: starts the plug-in on the host stand-in, raises window events, opens a
    /// hint window and the options window, and shuts the plug-in down.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            HostDTE host = new HostDTE();
            PlugIn plugIn = new PlugIn();
            plugIn.Start(host);

            EventNexus.AddHandler(EventNexus.EventKey.WindowCreated, new _dispWindowEvents_WindowCreatedEventHandler(w => Console.WriteLine("created: " + w.Caption)));
            // The lost window is null when nothing was active before, and it then prints as none.
            EventNexus.AddHandler(EventNexus.EventKey.WindowActivated, new _dispWindowEvents_WindowActivatedEventHandler((got, lost) =>
                Console.WriteLine("activated: " + got.Caption + " (was " + (lost == null ? "none" : lost.Caption) + ")")));
            EventNexus.AddHandler(EventNexus.EventKey.WindowMoved, new _dispWindowEvents_WindowMovedEventHandler((w, top, left, width, height) =>
                Console.WriteLine("moved: " + w.Caption + " to " + left + "," + top + " " + width + "x" + height)));
            EventNexus.AddHandler(EventNexus.EventKey.WindowClosing, new _dispWindowEvents_WindowClosingEventHandler(w => Console.WriteLine("closing: " + w.Caption)));

            Window program = host.CreateWindow("Program.cs");
            Window output = host.CreateWindow("Output");
            program.Activate();
            output.Activate();
            output.Left = 120;
            output.Close(vsSaveChanges.vsSaveChangesNo);

            ActionLinksWithHeader hint = new ActionLinksWithHeader("Declare a local");
            hint.AddHeaderRow("Before:", "x = 5;");
            hint.AddHeaderRow("After:", "int x = 5;");
            ActionLink link = new ActionLink("Declare it");
            link.Execute += (sender, e) => Console.WriteLine("link executed: " + ((ActionLink)sender).Description);
            hint.AddActionLink(link);
            ActionWindowHint hintWindow = new ActionWindowHint(hint);
            plugIn.Features.ShowHintWindow(hintWindow);
            // DoEvents lets pending window messages run before Visible and the link count are
            // printed.
            Application.DoEvents();
            Console.WriteLine("hint window: " + hintWindow.Visible + ", " + hint.Links.Count + " link");
            // The Execute handler casts sender to ActionLink, so it relies on the link raising the
            // event with itself as sender.
            link.ExecuteAction();

            // The page type is registered first, and Show is then given the same type.
            plugIn.Options.Register(typeof(ExamplePage));
            plugIn.Options.Show(typeof(ExamplePage));
            Application.DoEvents();
            foreach (Form form in Application.OpenForms)
                if (form is OptionsWindow)
                    Console.WriteLine("options window: " + form.Text);

            hintWindow.Close();
            plugIn.Shutdown();
            // The categories are read after Shutdown from the Options Services storage under
            // Registered and Categories, and are joined with commas.
            Console.WriteLine("categories saved: " + string.Join(", ", plugIn.Options.GetStorage("Options Services").ReadStrings("Registered", "Categories")));
        }
    }
}
