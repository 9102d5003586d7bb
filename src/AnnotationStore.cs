/*
 * Keeps the current annotation list and leaves persistence to LoadCore and SaveCore;
 * XmlFileAnnotationStore implements both against one XML file. Load builds a new list and swaps it
 * in whole, then raises AnnotationsLoaded. Save copies the list while locking the current
 * instance, writes the copy, then raises AnnotationsSaved. Neither method uses its progress
 * monitor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;

namespace SharpDevelop.Community.Review
{
	public abstract class AnnotationStore
	{
		/// <summary>
		/// volatile so a list swapped in by Load is visible to other threads. A caller still
		/// holding the old instance keeps seeing the old contents after a reload.
		/// </summary>
		private volatile AnnotationList annotations = new AnnotationList();
		
		public event EventHandler AnnotationsLoaded;
		public event EventHandler AnnotationsSaved;
		
		public AnnotationList Annotations {
			get {
				return annotations;
			}
		}
		
		public void Load(IProgressMonitor progressMonitor)
		{
			IEnumerable<Annotation> list = LoadCore();
			// A null result means nothing was loaded. The current list stays and no event is
			// raised.
			if (list == null) {
				return;
			}
			AnnotationList created = new AnnotationList();
			created.AddRange(list);
			annotations = created;
			OnAnnotationsLoaded(EventArgs.Empty);
		}
		
		public void Save(IProgressMonitor progressMonitor)
		{
			AnnotationList list = null;
			// The snapshot is consistent only with writers that lock this same list instance.
			lock (annotations) {
				list = new AnnotationList();
				list.AddRange(annotations);
			}
			SaveCore(list);
			
			// Raised even if the XML store caught an IOException during the write.
			OnAnnotationsSaved(EventArgs.Empty);
		}
		
		protected abstract AnnotationList LoadCore();
		
		protected abstract void SaveCore(AnnotationList annotations);
		
		protected virtual void OnAnnotationsLoaded(EventArgs e)
		{
			if (AnnotationsLoaded != null) {
				AnnotationsLoaded(this, e);
			}
		}
		
		protected virtual void OnAnnotationsSaved(EventArgs e)
		{
			if (AnnotationsSaved != null) {
				AnnotationsSaved(this, e);
			}
		}
	}
	
	public class XmlFileAnnotationStore : AnnotationStore
	{
		private string sourceFile;
		
		public string SourceFile {
			get {
				return sourceFile;
			}
		}
		
		public XmlFileAnnotationStore(string sourceFile)
		{
			this.sourceFile = sourceFile;
		}
		
		protected override AnnotationList LoadCore()
		{
			// A missing file returns null, so Load keeps the current list.
			if (File.Exists(this.SourceFile)) {
				try {
					using (XmlReader reader = XmlReader.Create(SourceFile)) {
						AnnotationList list = new AnnotationList();
						list.ReadAsXml(reader);
						return list;
					}
				} catch (IOException ex) {
					// Only IOException is reported, as an error task with no file position; an
					// XmlException from malformed content propagates to the caller.
					TaskService.Add(new Task(string.Empty, ex.Message, -1, -1, TaskType.Error));
					return null;
				}
			}
			return null;
		}
		
		protected override void SaveCore(AnnotationList annotations)
		{
			try {
				if (File.Exists(SourceFile)) {
					// Keeps a backup beside the file, overwriting any earlier one, e.g.
					// "review.xml" is copied to "review.xml~".
					File.Copy(SourceFile, SourceFile + "~", true);
				}
				using (XmlWriter writer = XmlWriter.Create(SourceFile)) {
					annotations.WriteAsXml(writer);
				}
			} catch (IOException ex) {
				TaskService.Add(new Task(string.Empty, ex.Message, -1, -1, TaskType.Error));
			}
		}
	}
}
