using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using SharpDevelop.Community.Review;
using SharpDevelop.Community.Review.Internal;
using Xunit;

namespace Review.Tests
{
	public class CommandTests : HostTest
	{
		/// <summary>
		/// Sets every editor field and then confirms with OK. The third icon button, status index 1
		/// and resolution index 3 come back as the Error icon, Resolved and ByDesign, as
		/// NewAnnotationOnClassThenMember asserts on the saved annotation.
		/// </summary>
		internal static void Fill(AnnotationEditor editor, string comment)
		{
			((Button) Find<Control>(editor, "iconOptions").Controls[2]).PerformClick();
			Find<TextBox>(editor, "commentsText").Text = comment;
			Find<ComboBox>(editor, "statusOptions").SelectedIndex = 1;
			Find<ComboBox>(editor, "resolutionOptions").SelectedIndex = 3;
			Find<Button>(editor, "OKbutton").PerformClick();
		}
		
		/// <summary>
		/// A fresh store loaded from the file shows what was actually written to disk, not what the
		/// pad holds in memory.
		/// </summary>
		static AnnotationList Saved(string file)
		{
			XmlFileAnnotationStore store = new XmlFileAnnotationStore(file);
			store.Load(null);
			return store.Annotations;
		}
		
		[Fact]
		public void NewAnnotationOnClassThenMember()
		{
			Open();
			Select("Review", typeof(AnnotationList));
			AnnotationEditor editor = ClickWithEditor(ClassBrowserItem("NewAnnotation"), e => Fill(e, "class note"));
			// The editor labels its element by the class browser's full name for the selected
			// class.
			Assert.Equal("SharpDevelop.Community.Review.AnnotationList", Find<Label>(editor, "elementName").Text);
			Select("Review", typeof(AnnotationList), "AddRange");
			ClickWithEditor(ClassBrowserItem("NewAnnotation"), e => Fill(e, "member note"));
			// Once the member is selected, the pad shows only that member's notes, so the earlier
			// class note is not listed.
			Assert.Equal(new[] { "member note" }, Shown);
			
			Annotation[] saved = Saved(ReviewFile).ToArray();
			Assert.Equal(new CodeReference(CodeReferenceType.Type, "SharpDevelop.Community.Review.AnnotationList"), saved[0].Reference);
			// The method reference names its parameter by the generic definition with its arity,
			// IEnumerable`1, not by the constructed type.
			Assert.Equal(new CodeReference(CodeReferenceType.Method, "SharpDevelop.Community.Review.AnnotationList.AddRange(System.Collections.Generic.IEnumerable`1)"), saved[1].Reference);
			Assert.Equal("Icons.16x16.Error", saved[1].IndicatorIcon);
			Assert.Equal(CodeAnnotationStatus.Resolved, saved[1].Status);
			Assert.Equal(CodeAnnotationResolution.ByDesign, saved[1].Resolution);
		}
		
		[Fact]
		public void CancelAddsNothing()
		{
			Open();
			Select("Review", typeof(AnnotationList));
			// Cancelling the editor must leave both the store and the pad empty.
			ClickWithEditor(ClassBrowserItem("NewAnnotation"), e => Find<Button>(e, "cancelButton").PerformClick());
			Assert.Empty(Stored);
			Assert.Empty(Shown);
		}
		
		[Fact]
		public void ShowAnnotationsOfSelectedClass()
		{
			// Opening shows "other" because A.First orders before the AnnotationList name.
			Open(Note(CodeReferenceType.Type, "A.First", "other"), Note(CodeReferenceType.Type, "SharpDevelop.Community.Review.AnnotationList", "list"));
			Assert.Equal(new[] { "other" }, Shown);
			Select("Review", typeof(AnnotationList));
			// The pad switches to the selected class, and the toolbar's single drop-down button
			// takes that class's full name as its text.
			ClassBrowserItem("ShowAnnotations").PerformClick();
			Assert.Equal(new[] { "list" }, Shown);
			Assert.Equal("SharpDevelop.Community.Review.AnnotationList", PadToolbar.Items.OfType<ToolStripDropDownButton>().Single().Text);
		}
		
		[Fact]
		public void ProjectAnnotationsWithProjectIcons()
		{
			// The note on Gone is stored before the solution opens, so it is there to show once
			// the Gone node is selected later.
			Open(Note(CodeReferenceType.Project, "Gone", "gone"));
			Select("Review");
			ClickWithEditor(ProjectItem("NewProjectAnnotation"), e => Fill(e, "project note"));
			Assert.Equal(new CodeReference(CodeReferenceType.Project, "Review"), Saved(ReviewFile).Last().Reference);
			Assert.Equal(new[] { "project note" }, Shown);
			
			ToolStripDropDownButton button = PadToolbar.Items.OfType<ToolStripDropDownButton>().Single();
			// Assert.Same checks the very bitmap registered for the C# project icon, which is the
			// icon a .csproj project is expected to get.
			Assert.Same(ResourceService.GetBitmap("C#.ProjectIcon"), button.Image);
			Select("Gone");
			ProjectItem("ShowProjectAnnotations").PerformClick();
			Assert.Equal(new[] { "gone" }, Shown);
			// Gone is expected to show the missing-project icon, and Notes to show the warning
			// icon given to projects that are neither C# nor VB.
			Assert.Same(ResourceService.GetBitmap("ProjectBrowser.MissingProject"), button.Image);
			Select("Notes");
			ProjectItem("ShowProjectAnnotations").PerformClick();
			Assert.Same(ResourceService.GetBitmap("ProjectBrowser.ProjectWarning"), button.Image);
		}
		
		[Fact]
		public void DeleteRemovesSelectedAnnotationOnly()
		{
			Open(Note(CodeReferenceType.Type, "A.First", "a1"), Note(CodeReferenceType.Type, "A.First", "a2"));
			// With no explicit selection, Delete removes a2, the second of the two notes on
			// A.First, and keeps a1.
			PadToolbar.Items["DeleteAnnotation"].PerformClick();
			Assert.Equal(new[] { "a1" }, Shown);
			Assert.Equal(new[] { "a1" }, Stored.Select(a => a.Comment));
			// Once the list's selection is cleared, Delete is expected to remove nothing, so one
			// stored annotation remains.
			Find<ListView>(Pad, "annotationsList").SelectedItems.Clear();
			PadToolbar.Items["DeleteAnnotation"].PerformClick();
			Assert.Single(Stored);
		}
		
		[Fact]
		public void AddCommentToSelectedElement()
		{
			Open(Note(CodeReferenceType.Field, "A.First.f", "first"));
			// AddComment targets the element the pad is showing, A.First.f. The reply is appended
			// after the existing comment, both in the pad and in the saved file.
			ClickWithEditor(PadToolbar.Items["AddComment"], e => Fill(e, "reply"));
			Assert.Equal(new[] { "first", "reply" }, Shown);
			Assert.Equal(new[] { "first", "reply" }, Saved(ReviewFile).Where(a => a.Reference.Equals(new CodeReference(CodeReferenceType.Field, "A.First.f"))).Select(a => a.Comment));
		}
	}
}
