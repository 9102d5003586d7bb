// Stand-in of the host IDE's ICSharpCode.SharpDevelop services: only the members the add-in
// calls, over a task list the host window shows and blank placeholder icons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Dom;

namespace ICSharpCode.SharpDevelop
{
	public interface IProgressMonitor
	{
	}
	
	public enum TaskType
	{
		Error,
		Warning,
		Message
	}
	
	public class Task
	{
		public string FileName { get; private set; }
		public string Description { get; private set; }
		public int Column { get; private set; }
		public int Line { get; private set; }
		public TaskType TaskType { get; private set; }
		
		public Task(string fileName, string description, int column, int line, TaskType taskType)
		{
			FileName = fileName;
			Description = description;
			Column = column;
			Line = line;
			TaskType = taskType;
		}
		
		public override string ToString()
		{
			return TaskType + ": " + Description;
		}
	}
	
	public static class TaskService
	{
		static readonly List<Task> tasks = new List<Task>();
		
		public static event EventHandler<TaskEventArgs> Added;
		
		public static IList<Task> Tasks {
			get { return tasks.AsReadOnly(); }
		}
		
		public static void Add(Task task)
		{
			tasks.Add(task);
			if (Added != null) {
				Added(null, new TaskEventArgs(task));
			}
		}
	}
	
	public class TaskEventArgs : EventArgs
	{
		public Task Task { get; private set; }
		
		public TaskEventArgs(Task task)
		{
			Task = task;
		}
	}
	
	public static class ClassBrowserIconService
	{
		static ImageList imageList;
		
		/// <summary>
		/// Blank placeholder icons, as many as the highest index handed out needs.
		/// </summary>
		public static ImageList ImageList {
			get {
				if (imageList == null) {
					imageList = new ImageList();
					for (int i = 0; i <= 50; i++) {
						imageList.Images.Add(new Bitmap(16, 16));
					}
				}
				return imageList;
			}
		}
		
		public static int GetIcon(IClass c)
		{
			// Every class gets index 18 in this stub, while the host picks the icon from the
			// class's kind and visibility.
			return 18;
		}
		
		public static int GetIcon(IMember member)
		{
			if (member is IMethod) {
				return 34;
			} else if (member is IProperty) {
				return 38;
			} else if (member is IField) {
				return 42;
			} else if (member is IEvent) {
				return 50;
			}
			return 13;
		}
	}
	
	public static class IconService
	{
		public static string GetImageForProjectType(string language)
		{
			return language + ".ProjectIcon";
		}
	}
}
