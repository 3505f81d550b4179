/*
 * Drives the application's forms in-process: the main window, the member picker, the place
 * chooser, the project properties dialog and the help builder's tool checks. Most tests start from
 * a fresh saved sample project made by TestSupport and open a form on it. Private handlers and
 * fields are reached by reflection through Call and GetField. Modal dialogs are answered by a
 * WinForms Timer, which fires only while a message loop, such as ShowDialog's, is pumping.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvteRio.Utils;
using EvteRio.Utils.Forms;
using Xunit;

namespace DocMounter.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Controls.Find searches all descendants, not just direct children. Single throws unless
		/// exactly one control has the name, so a renamed or duplicated designer field fails right
		/// here.
		/// </summary>
		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// The window is given only the file path, so the single root node and a caption containing
		/// "sample" must come from loading that file.
		/// </summary>
		[Fact]
		public void MainWindowOpensTheProjectItIsGiven()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			using (AppMainWindow window = new AppMainWindow(project.FullPathFileName))
			{
				TreeView tree = Find<TreeView>(window, "fTreeView");
				Assert.Equal("SampleLibrary", tree.Nodes.Cast<TreeNode>().Single().Text);
				Assert.Contains("sample", window.Text);
			}
		}

		/// <summary>
		/// Looks the method up by name alone, so an overloaded name throws AmbiguousMatchException.
		/// A name that is not found gives null and then a NullReferenceException. Exceptions thrown
		/// inside the method arrive wrapped in TargetInvocationException.
		/// </summary>
		private static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
		}

		/// <summary>
		/// Answers Yes to each message box or file dialog that opens over the main window; a file
		/// dialog takes it as Cancel.
		/// </summary>
		private static Timer AnswerYesToEachDialog(Form main)
		{
			// Every 200 ms the tick sets DialogResult on the first modal form other than main,
			// which ends that form's modal loop. The break answers at most one form per tick, so
			// stacked dialogs close one tick apart. The caller disposes the timer to stop it.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form != main && form.Modal)
					{
						form.DialogResult = DialogResult.Yes;
						break;
					}
			};
			timer.Start();
			return timer;
		}

		[Fact]
		public void MainWindowKeepsAProjectItCouldNotSaveAndDropsTheTreeOfAFailedOpen()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			using (AppMainWindow window = new AppMainWindow(project.FullPathFileName))
			using (Timer timer = AnswerYesToEachDialog(window))
			{
				// The window loaded its own Project from the path, so edits must go through its
				// private fProject rather than the test's object.
				Project shown = (Project)typeof(AppMainWindow).GetField("fProject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
				((ProjectNode)TestSupport.CircleNode(shown)).Summary = "Changed.";
				// The folder "missing" is never created, so saving to this path is expected to
				// fail. With the prompt answered Yes, the method must then report false.
				shown.FullPathFileName = Path.Combine(dir, "missing", "sample.dmproj");
				Assert.False((bool)Call(window, "ProjSaveIfNeededWithUserConfirmation"));

				// SampleLibrary.xml is expected to fail to open as a project, and the tree must
				// then be empty rather than keep the old project.
				Call(window, "ProjLoadFromFile", Path.Combine(dir, "SampleLibrary.xml"));
				Assert.Empty(Find<TreeView>(window, "fTreeView").Nodes);
			}
		}

		[Fact]
		public void SelectDialogListsNamespacesAtLevelZeroAndClosesOnlyOnAnAcceptedNode()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			// Level 0 puts namespaces at the top of the tree. The predicate accepts only member
			// nodes, so the namespace node must leave OK disabled, and a double-click on it must
			// not set DialogResult.
			using (SelectMember form = new SelectMember("Pick", project.Assemblies, null, node => node != null && node.IsMember, 0))
			{
				form.Show();
				TreeView tree = Find<TreeView>(form, "fTreeViewMembers");
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "SampleLibrary");
				Assert.False(Find<Button>(form, "fButtonOK").Enabled);
				Call(form, "fTreeViewMembers_DoubleClick", tree, EventArgs.Empty);
				Assert.Equal(DialogResult.None, form.DialogResult);
			}
		}

		[Fact]
		public void PlaceChooseWaitsForThePickAndReturnsIt()
		{
			using (PlaceChoose form = new PlaceChoose("Walkthrough", "Reference", false, true, true))
			using (Timer timer = new Timer())
			{
				bool waited = false;
				timer.Interval = 500;
				// Stopping first makes the tick run once. It runs inside ShowDialog's modal loop,
				// so it sees the form visible with neither choice made. Checking Inside is then
				// expected to close the dialog with OK.
				timer.Tick += delegate
				{
					timer.Stop();
					waited = form.Visible && !form.Inside && !form.After;
					Find<RadioButton>(form, "fRadioButtonInside").Checked = true;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.True(waited);
				Assert.True(form.Inside);
			}
		}

		[Fact]
		public void ProjectPropertiesWriteBackOnOkOnlyAndNoteChangedLibraries()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			project.Title = "Old";

			// Cancel after an edit must copy nothing back and must not mark the libraries for
			// reloading.
			using (ProjectProperties cancelled = new ProjectProperties(project))
			{
				cancelled.Show();
				Find<TextBox>(cancelled, "fTextBoxTitle").Text = "Ignored";
				cancelled.DialogResult = DialogResult.Cancel;
				cancelled.Close();
			}
			Assert.Equal("Old", project.Title);
			Assert.False(project.NeedsReloading);

			using (ProjectProperties form = new ProjectProperties(project))
			{
				form.Show();
				Assert.Equal("Old", Find<TextBox>(form, "fTextBoxTitle").Text);
				Find<TextBox>(form, "fTextBoxTitle").Text = "New Title";
				Find<TextBox>(form, "fTextBoxCompany").Text = "Acme";
				Find<TextBox>(form, "fTextBoxVersion").Text = "1.2.3";
				Find<TextBox>(form, "fTextBoxMedia").Text = "media";
				// Adding one assembly path must bring LibPaths to 2, so the sample project is
				// expected to start with one. The change must set NeedsReloading.
				Find<TreeView>(form, "fTreeViewAssemblies").Nodes.Add(Path.Combine(dir, "Other.dll"));
				form.DialogResult = DialogResult.OK;
				form.Close();
			}
			Assert.Equal("New Title", project.Title);
			Assert.Equal("Acme", project.Company);
			Assert.Equal("1.2.3", project.Version);
			Assert.Equal("media", project.DirMedia);
			Assert.Equal(2, project.LibPaths.Length);
			Assert.True(project.NeedsReloading);
		}

		[Fact]
		public void ViewingTheHelpNeedsHxRegAndDExploreInTheOptionFolders()
		{
			SandCastleHelpBuilder.SandCastleHelpBuilder builder = new SandCastleHelpBuilder.SandCastleHelpBuilder();
			string message;
			// An empty temp folder lacks HxReg.exe, so the check fails and names it.
			builder.GlobalHxToolsPath = TestSupport.NewTempDir();
			builder.GlobalDExplorePath = builder.GlobalHxToolsPath;
			Assert.False(builder.CheckToolsToViewResult(out message));
			Assert.Contains("HxReg.exe", message);

			// Climbs from bin/Debug/net48 of the test project to the folder holding stubs. Only
			// the HxTools path points there at first, so DExplore.exe is still missing until both
			// paths do.
			string tools = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "HelpTools", "bin"));
			builder.GlobalHxToolsPath = tools;
			Assert.False(builder.CheckToolsToViewResult(out message));
			Assert.Contains("DExplore.exe", message);
			builder.GlobalDExplorePath = tools;
			Assert.True(builder.CheckToolsToViewResult(out message));
			Assert.True(builder.CheckToolsToBuildHelp(out message));
		}
	}
}
