// Stand-in of the host IDE's ICSharpCode.SharpDevelop.Gui: pads, the extended tree view and the
// class browser, which lists each project's classes and members from its output assembly.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Project;

namespace ICSharpCode.SharpDevelop.Gui
{
	public abstract class AbstractPadContent
	{
		public abstract Control Control { get; }
		
		public virtual void RedrawContent()
		{
		}
	}
	
	public class ExtTreeView : TreeView
	{
		public ExtTreeView()
		{
			// A right click selects the node, so the context menu acts on it.
			NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { SelectedNode = e.Node; };
		}
	}
	
	public class ExtTreeNode : TreeNode
	{
		public ExtTreeNode(string text) : base(text)
		{
		}
	}
}

namespace ICSharpCode.SharpDevelop.Gui.ClassBrowser
{
	public class ClassNode : ExtTreeNode
	{
		public IClass Class { get; private set; }
		
		public ClassNode(IClass c) : base(c.FullyQualifiedName)
		{
			Class = c;
		}
	}
	
	public class MemberNode : ExtTreeNode
	{
		public IMember Member { get; private set; }
		
		public MemberNode(IMember member) : base(member.Name)
		{
			Member = member;
		}
	}
	
	public class ClassBrowserPad : AbstractPadContent
	{
		static ClassBrowserPad instance;
		readonly Panel panel = new Panel();
		readonly ExtTreeView treeView = new ExtTreeView();
		
		public static ClassBrowserPad Instance {
			get {
				if (instance == null) {
					instance = new ClassBrowserPad();
				}
				return instance;
			}
		}
		
		public ExtTreeView TreeView {
			get { return treeView; }
		}
		
		public override Control Control {
			get { return panel; }
		}
		
		ClassBrowserPad()
		{
			treeView.Dock = DockStyle.Fill;
			treeView.HideSelection = false;
			panel.Controls.Add(treeView);
			ProjectService.SolutionLoaded += delegate(object sender, SolutionEventArgs e) { Fill(e.Solution); };
			ProjectService.SolutionClosed += delegate { Clear(); };
		}
		
		void Clear()
		{
			treeView.SelectedNode = null;
			treeView.Nodes.Clear();
		}
		
		/// <summary>
		/// A node per project, under it a ClassNode per type of its output assembly and a
		/// MemberNode per declared method, property, field and event.
		/// </summary>
		void Fill(Solution solution)
		{
			Clear();
			foreach (IProject project in solution.Projects) {
				ExtTreeNode projectNode = new ExtTreeNode(project.Name);
				projectNode.Tag = project;
				treeView.Nodes.Add(projectNode);
				string assemblyFile = project is MissingProject || project is UnknownProject ? null : project.OutputAssemblyFullPath;
				// Classes come from reflection over the built output assembly, so a missing,
				// unknown or not yet built project gets only its project node, unlike
				// SharpDevelop's own class browser, which fills its tree from the parser's view of
				// the project's source files.
				if (assemblyFile == null || !File.Exists(assemblyFile)) {
					continue;
				}
				Type[] types;
				try {
					types = Assembly.LoadFrom(assemblyFile).GetTypes();
				} catch (ReflectionTypeLoadException ex) {
					types = ex.Types;
				}
				foreach (Type type in types) {
					if (type == null || type.Name.Contains("<")) {
						continue;
					}
					ClassNode classNode = new ClassNode(new ReflectionClass(type));
					projectNode.Nodes.Add(classNode);
					const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
					foreach (MemberInfo member in type.GetMembers(flags)) {
						IMember m = ReflectionMember.Create(member);
						MethodInfo method = member as MethodInfo;
						if (m != null && !member.Name.Contains("<") && (method == null || !method.IsSpecialName)) {
							classNode.Nodes.Add(new MemberNode(m));
						}
					}
				}
			}
		}
	}
}
