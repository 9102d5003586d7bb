/*
 * Gets the name, image and code reference of the current selection from GetDefaultData. When a
 * reference is found, it passes them with the localized add-annotation title to the gallery pad's
 * CreateAnnotation, then shows that reference's annotations.
 */
using System.Drawing;
using ICSharpCode.Core;
using SharpDevelop.Community.Review;

namespace SharpDevelop.Community.Review.Commands
{
	/// <summary>
	/// Creates a new annotation for the currently selected entity.
	/// </summary>
	internal class NewAnnotation : BaseAnnotationCommand
	{
		public override void Run()
		{
			CodeReference reference;
			Image image;
			string name;
			
			GetDefaultData(out name, out image, out reference);
			// With no reference, the command does nothing.
			if (reference != null) {
				AnnotationsGalleryPad.Instance.CreateAnnotation(reference, ResourceService.GetString("Community.Review.AddAnnotation"), name, image);
				AnnotationsGalleryPad.Instance.ShowAnnotations(reference);
			}
		}
	}
}
