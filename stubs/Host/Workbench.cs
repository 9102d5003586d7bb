// Stand-in of the host IDE's main window and start: Host.exe <file.addin> [<solution.sln>]. It reads
// the add-in manifest, shows the class browser, the add-in's pads and the task list, and builds its
// menus from the manifest's paths.
using System;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui.ClassBrowser;
using ICSharpCode.SharpDevelop.Project;

namespace ICSharpCode.SharpDevelop.Gui
{
	public class Workbench : Form
	{
		public const string PadsPath = "/SharpDevelop/Workbench/Pads";
		public const string MainMenuPath = "/SharpDevelop/Workbench/MainMenu";
		public const string ClassBrowserMenuPath = "/SharpDevelop/Pads/ClassBrowser/ContextMenu";
		
		readonly MenuStrip mainMenu = new MenuStrip();
		readonly ListBox taskList = new ListBox();
		
		public MenuStrip MainMenu {
			get { return mainMenu; }
		}
		
		public ListBox TaskList {
			get { return taskList; }
		}
		
		public Workbench(string addInFile)
		{
			Text = "Host";
			Width = 1000;
			Height = 650;
			AddInTree.Load(addInFile);
			
			SplitContainer split = new SplitContainer();
			split.Dock = DockStyle.Fill;
			Control classBrowser = ClassBrowserPad.Instance.Control;
			classBrowser.Dock = DockStyle.Fill;
			ClassBrowserPad.Instance.TreeView.ContextMenuStrip = new ContextMenuStrip();
			AddInTree.BuildItems(ClassBrowserMenuPath, ClassBrowserPad.Instance.TreeView.ContextMenuStrip.Items);
			split.Panel1.Controls.Add(classBrowser);
			// Every add-in pad fills the one right-hand panel here, while the host docks each pad
			// in its own window.
			foreach (XmlElement pad in AddInTree.GetItems(PadsPath)) {
				Control control = ((AbstractPadContent) AddInTree.CreateObject(pad.GetAttribute("class"))).Control;
				control.Dock = DockStyle.Fill;
				split.Panel2.Controls.Add(control);
			}
			
			taskList.Dock = DockStyle.Bottom;
			taskList.Height = 80;
			TaskService.Added += delegate(object sender, TaskEventArgs e) { taskList.Items.Add(e.Task); };
			
			ToolStripMenuItem file = new ToolStripMenuItem("File");
			file.DropDownItems.Add("Open solution...", null, delegate {
				using (OpenFileDialog dialog = new OpenFileDialog()) {
					dialog.Filter = "Solutions (*.sln)|*.sln";
					if (dialog.ShowDialog(this) == DialogResult.OK) {
						ProjectService.LoadSolution(dialog.FileName);
					}
				}
			});
			file.DropDownItems.Add("Save solution", null, delegate { ProjectService.SaveSolution(); });
			file.DropDownItems.Add("Close solution", null, delegate { ProjectService.CloseSolution(); });
			mainMenu.Items.Add(file);
			AddInTree.BuildItems(MainMenuPath, mainMenu.Items);
			
			Controls.Add(split);
			Controls.Add(taskList);
			Controls.Add(mainMenu);
			MainMenuStrip = mainMenu;
			Load += delegate { split.SplitterDistance = 350; };
			FormClosing += delegate { ProjectService.CloseSolution(); };
		}
		
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length == 0) {
				Console.Error.WriteLine("usage: Host.exe <file.addin> [<solution.sln>]");
				Environment.Exit(2);
			}
			Application.EnableVisualStyles();
			Workbench workbench = new Workbench(args[0]);
			if (args.Length > 1) {
				workbench.Shown += delegate { ProjectService.LoadSolution(args[1]); };
			}
			Application.Run(workbench);
		}
	}
}
