// Stand-in of the host IDE's ICSharpCode.SharpDevelop.Project: a solution read from the Project
// lines of a .sln, its projects, and the solution events the add-in listens to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpDevelop.Gui.ClassBrowser;

namespace ICSharpCode.SharpDevelop.Project
{
	public interface ISolutionFolder
	{
		string Name { get; }
	}
	
	public interface IProject : ISolutionFolder
	{
		string Language { get; }
		string OutputAssemblyFullPath { get; }
	}
	
	public class MSBuildProject : IProject
	{
		public string Name { get; private set; }
		public string FileName { get; private set; }
		public string Language { get; private set; }
		
		public MSBuildProject(string name, string fileName, string language)
		{
			Name = name;
			FileName = fileName;
			Language = language;
		}
		
		/// <summary>
		/// The project file's AssemblyName (else its file name), under its OutputPath (else
		/// bin/Debug/) and TargetFramework, as .exe for an Exe or WinExe, else as .dll.
		/// </summary>
		public string OutputAssemblyFullPath {
			get {
				XmlDocument doc = new XmlDocument();
				doc.Load(FileName);
				string outputType = Property(doc, "OutputType", "Library");
				string path = Path.Combine(Path.GetDirectoryName(FileName), Property(doc, "OutputPath", "bin/Debug/").Replace('\\', '/'));
				path = Path.Combine(path, Property(doc, "TargetFramework", ""));
				path = Path.Combine(path, Property(doc, "AssemblyName", Path.GetFileNameWithoutExtension(FileName)));
				return Path.GetFullPath(path + (outputType.EndsWith("Exe") ? ".exe" : ".dll"));
			}
		}
		
		static string Property(XmlDocument doc, string name, string defaultValue)
		{
			XmlNodeList nodes = doc.GetElementsByTagName(name);
			return nodes.Count > 0 ? nodes[0].InnerText.Trim() : defaultValue;
		}
	}
	
	public class MissingProject : MSBuildProject
	{
		public MissingProject(string name, string fileName) : base(name, fileName, "")
		{
		}
	}
	
	public class UnknownProject : MSBuildProject
	{
		public UnknownProject(string name, string fileName) : base(name, fileName, "")
		{
		}
	}
	
	public class Solution
	{
		readonly List<IProject> projects = new List<IProject>();
		
		public string FileName { get; private set; }
		
		public IList<IProject> Projects {
			get { return projects; }
		}
		
		/// <summary>
		/// Reads the solution's Project lines: a missing file is a MissingProject, a .csproj a C#
		/// project, a .vbproj a VB one, any other an UnknownProject.
		/// </summary>
		public static Solution Load(string fileName)
		{
			Solution solution = new Solution();
			solution.FileName = Path.GetFullPath(fileName);
			string directory = Path.GetDirectoryName(solution.FileName);
			foreach (string line in File.ReadAllLines(fileName)) {
				Match m = Regex.Match(line, "^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"([^\"]*)\",\\s*\"([^\"]*)\"");
				if (!m.Success) {
					continue;
				}
				string name = m.Groups[1].Value;
				string file = Path.Combine(directory, m.Groups[2].Value.Replace('\\', '/'));
				string extension = Path.GetExtension(file).ToLowerInvariant();
				if (!File.Exists(file)) {
					solution.projects.Add(new MissingProject(name, file));
				} else if (extension == ".csproj") {
					solution.projects.Add(new MSBuildProject(name, file, "C#"));
				} else if (extension == ".vbproj") {
					solution.projects.Add(new MSBuildProject(name, file, "VBNet"));
				} else {
					solution.projects.Add(new UnknownProject(name, file));
				}
			}
			return solution;
		}
	}
	
	public class SolutionEventArgs : EventArgs
	{
		public Solution Solution { get; private set; }
		
		public SolutionEventArgs(Solution solution)
		{
			Solution = solution;
		}
	}
	
	public static class ProjectService
	{
		public static Solution OpenSolution { get; private set; }
		
		public static event EventHandler<SolutionEventArgs> SolutionLoaded;
		public static event EventHandler<SolutionEventArgs> SolutionSaved;
		public static event EventHandler<SolutionEventArgs> SolutionClosing;
		public static event EventHandler SolutionClosed;
		
		/// <summary>
		/// The project of the class browser's selection, else the solution's first project.
		/// </summary>
		public static IProject CurrentProject {
			get {
				if (OpenSolution == null) {
					return null;
				}
				// In this stub the current project is derived from the class browser's selection
				// each time it is read, while the host keeps it as state that follows the active
				// file and project browser.
				for (TreeNode node = ClassBrowserPad.Instance.TreeView.SelectedNode; node != null; node = node.Parent) {
					if (node.Tag is IProject) {
						return (IProject) node.Tag;
					}
				}
				return OpenSolution.Projects.Count > 0 ? OpenSolution.Projects[0] : null;
			}
		}
		
		public static void LoadSolution(string fileName)
		{
			if (OpenSolution != null) {
				CloseSolution();
			}
			OpenSolution = Solution.Load(fileName);
			if (SolutionLoaded != null) {
				SolutionLoaded(null, new SolutionEventArgs(OpenSolution));
			}
		}
		
		public static void SaveSolution()
		{
			if (OpenSolution != null && SolutionSaved != null) {
				SolutionSaved(null, new SolutionEventArgs(OpenSolution));
			}
		}
		
		public static void CloseSolution()
		{
			if (OpenSolution == null) {
				return;
			}
			if (SolutionClosing != null) {
				SolutionClosing(null, new SolutionEventArgs(OpenSolution));
			}
			OpenSolution = null;
			if (SolutionClosed != null) {
				SolutionClosed(null, EventArgs.Empty);
			}
		}
	}
}
