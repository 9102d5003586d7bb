using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Gui.ClassBrowser;
using ICSharpCode.SharpDevelop.Project;
using SharpDevelop.Community.Review;
using SharpDevelop.Community.Review.Internal;

namespace Review.Tests
{
	/// <summary>
	/// Runs the add-in as the host program joins it: one workbench, built from the manifest beside
	/// the test assembly, for all tests; each test opens a solution of its own in a temporary
	/// folder, whose first project's output assembly is the add-in's Review.dll (then a missing and an
	/// unknown project), and closes it.
	/// </summary>
	public abstract class HostTest : IDisposable
	{
		protected static readonly Workbench Workbench = new Workbench(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Review.addin"));
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		
		static HostTest()
		{
			Workbench.Show();
		}
		
		protected HostTest()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(SolutionFile, "Project(\"{0}\") = \"Review\", \"Review.csproj\", \"{1}\"\nProject(\"{0}\") = \"Gone\", \"Gone.csproj\", \"{2}\"\nProject(\"{0}\") = \"Notes\", \"Notes.txt\", \"{3}\"\n");
			File.WriteAllText(Path.Combine(Folder, "Notes.txt"), "");
			File.WriteAllText(Path.Combine(Folder, "Review.csproj"), "<Project><PropertyGroup><OutputPath>" + AppDomain.CurrentDomain.BaseDirectory + "</OutputPath></PropertyGroup></Project>");
		}
		
		protected string SolutionFile {
			get { return Path.Combine(Folder, "Test.sln"); }
		}
		
		protected string ReviewFile {
			get { return Path.Combine(Folder, "Test.review"); }
		}
		
		protected static Annotation Note(CodeReferenceType type, string element, string comment)
		{
			Annotation a = new Annotation(new CodeReference(type, element));
			a.Comment = comment;
			return a;
		}
		
		/// <summary>Writes the annotations to the solution's .review file and opens the solution.</summary>
		protected void Open(params Annotation[] annotations)
		{
			AnnotationList list = new AnnotationList();
			list.AddRange(annotations);
			using (XmlWriter writer = XmlWriter.Create(ReviewFile)) {
				list.WriteAsXml(writer);
			}
			ProjectService.LoadSolution(SolutionFile);
		}
		
		protected static Control Pad {
			get { return AnnotationsGalleryPad.Instance.Control; }
		}
		
		protected static ToolStrip PadToolbar {
			get { return Pad.Controls.OfType<ToolStrip>().Single(); }
		}
		
		/// <summary>The comments of the annotations the pad shows.</summary>
		protected static IEnumerable<string> Shown {
			get {
				ListView list = (ListView) Pad.Controls.Find("annotationsList", true)[0];
				return list.Items.Cast<ListViewItem>().Select(i => ((Annotation) i.Tag).Comment).ToArray();
			}
		}
		
		protected static AnnotationList Stored {
			get { return AnnotationsService.GetOrCreateStore().Annotations; }
		}
		
		/// <summary>Selects the class browser node of a project, a class or one of its members.</summary>
		protected static void Select(string project, Type type = null, string member = null)
		{
			TreeNode node = ClassBrowserPad.Instance.TreeView.Nodes.Cast<TreeNode>().Single(n => n.Text == project);
			if (type != null) {
				node = node.Nodes.OfType<ClassNode>().Single(n => n.Class.DotNetName == type.FullName);
			}
			if (member != null) {
				node = node.Nodes.OfType<MemberNode>().First(n => n.Member.Name == member);
			}
			ClassBrowserPad.Instance.TreeView.SelectedNode = node;
		}
		
		protected static ToolStripItem ClassBrowserItem(string id)
		{
			return ClassBrowserPad.Instance.TreeView.ContextMenuStrip.Items[id];
		}
		
		protected static ToolStripItem ProjectItem(string id)
		{
			return ((ToolStripMenuItem) Workbench.MainMenu.Items["Review"]).DropDownItems[id];
		}
		
		/// <summary>
		/// Clicks the item; the editor it opens is filled by the callback, which closes it, and
		/// is returned (null if none opened).
		/// </summary>
		internal static AnnotationEditor ClickWithEditor(ToolStripItem item, Action<AnnotationEditor> fill)
		{
			AnnotationEditor seen = null;
			using (Timer timer = new Timer()) {
				timer.Interval = 50;
				timer.Tick += delegate {
					seen = Application.OpenForms.OfType<AnnotationEditor>().FirstOrDefault();
					if (seen != null) {
						timer.Stop();
						fill(seen);
					}
				};
				timer.Start();
				item.PerformClick();
			}
			return seen;
		}
		
		protected static T Find<T>(Control parent, string name) where T : Control
		{
			return (T) parent.Controls.Find(name, true)[0];
		}
		
		public void Dispose()
		{
			ProjectService.CloseSolution();
			if (Directory.Exists(Folder)) {
				Directory.Delete(Folder, true);
			}
		}
	}
}
