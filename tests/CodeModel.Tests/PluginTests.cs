/*
 * Exercises the plug-in host layer on a live plug-in. Each test gets its own HostDTE and a PlugIn
 * started on it in the constructor, and Dispose shuts the plug-in down, so Options and Features
 * are ready in every test body. Tests listen through the static EventNexus and through Trace
 * listeners to see events and logged errors. The "PlugIn" collection makes xUnit run these tests
 * one after another, because they share that static state. TestPage's static category and page
 * name give the page id Tests\Plugin\Page, which the tests expect after registering the type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.CodeRush.Core;
using DevExpress.CodeRush.StructuralParser;
using DevExpress.CodeRush.StructuralParser.Helpers;
using EnvDTE;
using Host;
using Xunit;

namespace CodeModel.Tests {
	/// <summary>
	/// The page type the tests register; its category and name combine into the id
	/// Tests\Plugin\Page.
	/// </summary>
	public class TestPage : OptionsPage {
		public static string GetCategory() => @"Tests\Plugin";
		public static string GetPageName() => "Page";
	}

	// Each test runs on a started plug-in with the host stand-in; Dispose shuts it down.
	[Collection("PlugIn")]
	public class PluginTests : IDisposable {
		/// <summary>
		/// xUnit builds a new instance for each Fact, so every test gets a fresh host and plug-in.
		/// </summary>
		readonly HostDTE host = new HostDTE();
		readonly PlugIn plugIn = new PlugIn();

		public PluginTests() { plugIn.Start(host); }
		public void Dispose() { plugIn.Shutdown(); }

		[Fact]
		public void HostWindowEventReachesListenerAndClosingTopWindowReactivatesNext() {
			var seen = new List<string>();
			// Handlers append to one list in call order. The assert then shows that closing B
			// raised WindowClosing for B and then activated A, the window that was active before
			// B.
			EventNexus.AddHandler(EventNexus.EventKey.WindowActivated, new _dispWindowEvents_WindowActivatedEventHandler((got, lost) => seen.Add("activated " + got.Caption)));
			EventNexus.AddHandler(EventNexus.EventKey.WindowClosing, new _dispWindowEvents_WindowClosingEventHandler(w => seen.Add("closing " + w.Caption)));
			Window a = host.CreateWindow("A"), b = host.CreateWindow("B");
			a.Activate();
			b.Activate();
			b.Close(vsSaveChanges.vsSaveChangesNo);
			Assert.Equal(new[] { "activated A", "activated B", "closing B", "activated A" }, seen);
		}

		[Fact]
		public void RegisteredPageIsFoundByIdAndCategoryAndReloadRaisesOptionsChanged() {
			OptionsServices options = plugIn.Options;
			options.Register(typeof(TestPage));
			Assert.True(options.IsRegistered(@"Tests\Plugin\Page"));
			// Looking the page up by full id and by category plus name must return the very same
			// object.
			Assert.Same(options[@"Tests\Plugin\Page"], options[@"Tests\Plugin", "Page"]);
			// Registering one nested category also lists its parent: Tests\Plugin yields Tests and
			// Tests\Plugin.
			Assert.Equal(new[] { "Tests", @"Tests\Plugin" }, options.GetRegisteredCategories());
			OptionsChangedEventArgs changed = null;
			OptionsChangedEventHandler handler = ea => changed = ea;
			EventNexus.OptionsChanged += handler;
			options.Reload(@"Tests\Plugin\Page");
			// The handler is detached right after Reload so the static event does not keep it for
			// later tests.
			EventNexus.OptionsChanged -= handler;
			// If Reload raised no event, changed stays null and this line throws instead of
			// failing an assert.
			Assert.True(changed.OptionsPages.Contains(typeof(TestPage)));
		}

		[Fact]
		public void StorageReadsBackAStringListAndCategoryListSurvivesShutdown() {
			// A new GUID each run shows that the value read back comes from this write and not
			// from an earlier run.
			string value = Guid.NewGuid().ToString();
			using (DecoupledStorage store = plugIn.Options.GetStorage(@"Tests\Plugin", "Page"))
				store.WriteStrings("Colors", "Names", new[] { "red", value });
			// Storage opened by category and name and storage opened by page type must resolve to
			// the same place.
			using (DecoupledStorage store = plugIn.Options.GetStorage(typeof(TestPage)))
				Assert.Equal(new[] { "red", value }, store.ReadStrings("Colors", "Names"));

			// Deleting the settings file first means the category list read after the restart can
			// only come from this session's registration.
			File.Delete(Path.Combine(ZenmeRixPaths.GetInstance().SettingsInstallPath, "Options Services.xml"));
			plugIn.Options.Register(typeof(TestPage));
			// This is a restart inside the test; Dispose calls Shutdown once more afterward.
			plugIn.Shutdown();
			plugIn.Start(host);
			using (DecoupledStorage store = plugIn.Options.GetStorage("Options Services"))
				Assert.Equal(new[] { "Tests", @"Tests\Plugin" }, store.ReadStrings("Registered", "Categories"));
		}

		[Fact]
		public void FeatureEngineCountsRequestsAndDisablesAFeature() {
			FeatureService features = plugIn.Features;
			features.AddTemplate("forEach");
			Assert.True(features.CanExecuteTemplate("forEach", "foreach (...)", "", @"Editor\Templates"));
			features.Disable("forEach");
			Assert.False(features.CanExecuteTemplate("forEach", "foreach (...)", "", @"Editor\Templates"));
			Assert.Equal(FeatureState.Disabled, features.GetFeatureState("forEach"));
			// Both CanExecuteTemplate calls count as requests, one before Disable and one after,
			// which gives 2.
			Assert.Equal(2, features.GetRequestCount("forEach", "Template"));
		}

		[Fact]
		public void StartedPlugInImplementsAnInterfaceMethod() {
			Interface shape = new Interface("IShape");
			new SourceFile("IShape.cs").AddNode(shape);
			Method area = new Method("double", "Area");
			shape.AddNode(area);
			Member impl = MemberImplementationHelper.ImplementMember(new Class("Circle"), area, true, false);
			// The generated text must end with an empty body in CRLF lines; EndsWith leaves room
			// for anything before the signature.
			Assert.EndsWith("double Area()\r\n{\r\n}\r\n", ParserServices.LanguageService.GenerateElement(impl));
		}

		[Fact]
		public void FirstFeatureRequestLogsNoError() {
			var log = new StringWriter();
			var listener = new TextWriterTraceListener(log);
			// The listener is attached only around the first request, so only trace output from
			// that call is checked.
			Trace.Listeners.Add(listener);
			plugIn.Features.GetFeatureState("forEach");
			Trace.Listeners.Remove(listener);
			Assert.DoesNotContain("FeatureServices", log.ToString());
		}

		/// <summary>
		/// Takes the newest open OptionsWindow and its one OptionsPage child; SingleOrDefault
		/// returns null when there is none and throws when there are several.
		/// </summary>
		static OptionsPage ShownPage() => Application.OpenForms.OfType<OptionsWindow>().Last().Controls.OfType<OptionsPage>().SingleOrDefault();

		[Fact]
		public void ReloadGivesTheOpenOptionsWindowANewPage() {
			plugIn.Options.Register(typeof(TestPage));
			plugIn.Options.Show(typeof(TestPage));
			OptionsPage first = ShownPage();
			plugIn.Options.Reload(typeof(TestPage));
			Assert.IsType<TestPage>(ShownPage());
			// Reload must replace the shown page instance, not reuse it.
			Assert.NotSame(first, ShownPage());
			// Closing the window keeps it out of Application.OpenForms for the next test.
			Application.OpenForms.OfType<OptionsWindow>().Last().Close();
		}

		[Fact]
		public void PageRegisteredByNameThenByClassOpens() {
			// The page is registered by strings first; registering the class afterward must still
			// let Show open a TestPage.
			plugIn.Options.Register(@"Tests\Plugin", "Page", UserLevel.NewUser, false);
			plugIn.Options.Register(typeof(TestPage));
			plugIn.Options.Show(typeof(TestPage));
			Assert.IsType<TestPage>(ShownPage());
			Application.OpenForms.OfType<OptionsWindow>().Last().Close();
		}

		class ClickableLink : ActionLink {
			public ClickableLink() : base("Declare it") { }
			/// <summary>
			/// Makes the protected OnClick callable so the test can fake a click.
			/// </summary>
			public void ClickIt() { OnClick(EventArgs.Empty); }
		}

		[Fact]
		public void ClickingAnActionLinkRaisesExecute() {
			var link = new ClickableLink();
			object sender = null;
			link.Execute += (s, e) => sender = s;
			link.ClickIt();
			Assert.Same(link, sender);
		}

		[Fact]
		public void ThrowingQuickSettingsHandlerIsLoggedAndLaterHandlersSkipped() {
			var log = new StringWriter();
			var listener = new TextWriterTraceListener(log);
			Trace.Listeners.Add(listener);
			var provider = new OptionsPageQuickSettingProvider();
			bool laterCalled = false;
			// The first handler throws. The asserts expect the message in the trace and the second
			// handler never run, so invocation stops at the first failure.
			provider.CommitChanges += (s, e) => throw new InvalidOperationException("broken quick setting");
			provider.CommitChanges += (s, e) => laterCalled = true;
			provider.OnCommitChanges();
			Trace.Listeners.Remove(listener);
			// Flush pushes any buffered trace text into the StringWriter before it is read.
			listener.Flush();
			Assert.Contains("broken quick setting", log.ToString());
			Assert.False(laterCalled);
		}
	}
}
