using System.Drawing;

namespace SharpDevelop.Community.Review.Commands
{
	/// <summary>
	/// Shows the review gallery. Doesn't do anything else.
	/// </summary>
	internal class ShowAnnotations : BaseAnnotationCommand
	{
		public override void Run()
		{
			string name;
			Image image;
			CodeReference reference;
			
			GetDefaultData(out name, out image, out reference);
			// With no reference, the gallery keeps whatever it showed before.
			if (reference != null) {
				AnnotationsGalleryPad.Instance.SetElementDescription(name, image);
				AnnotationsGalleryPad.Instance.ShowAnnotations(reference);
			}
		}
	}
}
