using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project;
using SharpDevelop.Community.Review;

namespace Review.Tests
{
	/// <summary>
	/// Runs the add-in as the host program joins it: one workbench, built from the manifest beside
	/// the test assembly, for all tests; each test opens a solution of its own in a temporary
	/// folder, whose one project's output assembly is the add-in's Review.dll, and closes it.
	/// </summary>
	public abstract class HostTest : IDisposable
	{
		static Workbench workbench;
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		
		protected static Workbench Workbench {
			get {
				if (workbench == null) {
					workbench = new Workbench(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Review.addin"));
				}
				return workbench;
			}
		}
		
		protected HostTest()
		{
			Workbench.ToString();
			Directory.CreateDirectory(Folder);
			File.WriteAllText(SolutionFile, "Project(\"{9A19103F-16F7-4668-BE54-9A1E7A4F7556}\") = \"Review\", \"Review.csproj\", \"{1}\"\nEndProject\n");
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
		
		public void Dispose()
		{
			ProjectService.CloseSolution();
			if (Directory.Exists(Folder)) {
				Directory.Delete(Folder, true);
			}
		}
	}
}
