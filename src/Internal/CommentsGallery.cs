/*
 * Lists annotations in a details view with one row per Annotation, stored in the item's Tag. The
 * row's icon is looked up by the IndicatorIcon key in the editor's shared image list. Sub-items
 * follow the column order: date, creator, comment, status and resolution after the icon-only first
 * column. ShowAnnotations rebuilds the list, and each added row becomes the selection.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace SharpDevelop.Community.Review.Internal
{
	public partial class CommentsGallery : UserControl
	{
		public Annotation SelectedAnnotation {
			get {
				// Returns null when nothing is selected; otherwise the first selected row's
				// annotation.
				if (annotationsList.SelectedItems.Count == 0) {
					return null;
				} else {
					return (Annotation) annotationsList.SelectedItems[0].Tag;
				}
			}
		}

		public CommentsGallery()
		{
			InitializeComponent();
			
			// The same list serves both sizes, so an icon name resolves in any view; a name
			// outside the editor's list shows no image.
			this.annotationsList.LargeImageList = this.annotationsList.SmallImageList = AnnotationEditor.IndicatorImages;
			
			this.FixUpForLocalization();
		}
		
		public void ClearAnnotations()
		{
			// Null is treated as an empty sequence, so the list is emptied.
			this.ShowAnnotations(null);
		}

		public void AddAnnotation(Annotation annotation)
		{
			if (annotation != null) {
				ListViewItem item = new ListViewItem();
				item.Tag = annotation;
				item.ToolTipText = annotation.Comment;
				item.ImageKey = annotation.IndicatorIcon;
				// Sub-items are added in the designer's column order after the icon column.
				item.SubItems.Add(annotation.CreatedDate.ToString());
				item.SubItems.Add(annotation.CreatedBy);
				item.SubItems.Add(annotation.Comment);
				item.SubItems.Add(annotation.Status.ToString());
				item.SubItems.Add(annotation.Resolution.ToString());
				
				this.annotationsList.Items.Add(item);
				// The new row replaces the selection, so after ShowAnnotations the last row is
				// selected.
				this.annotationsList.SelectedItems.Clear();
				this.annotationsList.SelectedIndices.Add(this.annotationsList.Items.Count - 1);
			}
		}
		
		public void FixUpForLocalization()
		{
			// Replaces the designer's placeholder header texts with localized strings.
			this.headerCommentL.Text = ResourceService.GetString("Community.Review.Gallery.CommentHeading");
			this.headerCreatorL.Text = ResourceService.GetString("Community.Review.Gallery.AuthorHeading");
			this.headerDateL.Text = ResourceService.GetString("Community.Review.Gallery.DateHeading");
			this.headerStatus.Text = ResourceService.GetString("Community.Review.EditorStatusLabel");
			this.headerResolution.Text = ResourceService.GetString("Community.Review.EditorResolutionLabel");
		}
		
		public void ShowAnnotations(IEnumerable<Annotation> annotations)
		{
			try {
				this.annotationsList.BeginUpdate();
				this.annotationsList.Items.Clear();
				if (annotations != null) {
					foreach (Annotation annotation in annotations) {
						this.AddAnnotation(annotation);
					}
				}
			} finally {
				// Runs in finally so redrawing resumes even if adding a row throws.
				annotationsList.EndUpdate();
			}
		}

		private void AnnotationsListMouseMove(object sender, MouseEventArgs e)
		{
		}
	}
}
