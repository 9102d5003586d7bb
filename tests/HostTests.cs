/*
 * Tests of how the add-in follows the host's solution events and its pad drop-down. Opening a
 * solution shows the first annotated element by name, and closing it empties the pad. Saving
 * rewrites the review file and keeps the previous one beside it. Element names are shortened in
 * the drop-down, and a failed save ends up in the task list.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Project;
using SharpDevelop.Community.Review;
using Xunit;

namespace Review.Tests
{
	public class HostTests : HostTest
	{
		[Fact]
		public void OpeningShowsFirstElementAndClosingEmptiesPad()
		{
			// B.Second is passed first, yet A.First is shown: the pad picks the first element by
			// name, not by insertion order, and lists that element's notes in insertion order.
			Open(Note(CodeReferenceType.Type, "B.Second", "b"), Note(CodeReferenceType.Type, "A.First", "a1"), Note(CodeReferenceType.Type, "A.First", "a2"));
			Assert.Equal(new[] { "a1", "a2" }, Shown);
			ProjectService.CloseSolution();
			Assert.Empty(Shown);
		}
		
		[Fact]
		public void SavingWritesFileAndKeepsPrevious()
		{
			Open(Note(CodeReferenceType.Type, "A.First", "a"));
			string before = File.ReadAllText(ReviewFile);
			Stored.Add(Note(CodeReferenceType.Method, "A.First.M", "m"));
			ProjectService.SaveSolution();
			// The file's previous contents must survive as a copy named with a trailing tilde.
			Assert.Equal(before, File.ReadAllText(ReviewFile + "~"));
			XmlFileAnnotationStore saved = new XmlFileAnnotationStore(ReviewFile);
			saved.Load(null);
			Assert.Equal(new[] { "a", "m" }, saved.Annotations.Select(a => a.Comment));
		}
		
		[Fact]
		public void DropdownListsAnnotatedElementsAndShowsPicked()
		{
			// The name is 72 characters long, so the drop-down shows its first 60 followed by
			// "...", and the full name goes into the tooltip.
			string longName = "N." + new string('x', 70);
			Open(Note(CodeReferenceType.Type, "A.First", "a"), Note(CodeReferenceType.Field, longName, "long"));
			ToolStripDropDownButton button = PadToolbar.Items.OfType<ToolStripDropDownButton>().Single();
			// Items are checked after the drop-down has been opened once and closed.
			button.ShowDropDown();
			button.HideDropDown();
			Assert.Equal(new[] { "A.First", longName.Substring(0, 60) + "..." }, button.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
			Assert.Equal(longName, button.DropDownItems[1].ToolTipText);
			button.DropDownItems[1].PerformClick();
			Assert.Equal(new[] { "long" }, Shown);
		}
		
		[Fact]
		public void FailedSaveBecomesTaskListError()
		{
			Open(Note(CodeReferenceType.Type, "A.First", "a"));
			// Removing the folder makes the save fail.
			Directory.Delete(Folder, true);
			// TaskService keeps tasks across tests, so only the tasks added after this count are
			// looked at.
			int before = TaskService.Tasks.Count;
			ProjectService.SaveSolution();
			Task task = TaskService.Tasks.Skip(before).Single();
			Assert.Equal(TaskType.Error, task.TaskType);
			// The error must also reach the workbench's task list through the TaskService.Added
			// handler.
			Assert.Contains(task, Workbench.TaskList.Items.Cast<Task>());
		}
	}
}
