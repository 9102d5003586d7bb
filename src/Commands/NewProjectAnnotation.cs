/*
 * Annotates the current project as a whole. It picks a project icon by project kind, builds a
 * project code reference and sets the gallery's element description. It then asks the gallery pad
 * to create an annotation and shows the project's annotations. Nothing happens when no project is
 * open.
 */
using System.Drawing;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Project;
using SharpDevelop.Community.Review;

namespace SharpDevelop.Community.Review.Commands
{
	/// <summary>
	/// Creates a new annotation for the current project.
	/// </summary>
	internal class NewProjectAnnotation : BaseAnnotationCommand
	{
		public override void Run()
		{
			IProject project = ProjectService.CurrentProject;
			if (project != null) {
				string image;
				// A missing project and an unknown project get fixed warning icons; any other
				// project gets the icon for its language.
				if (project == null || project is MissingProject) {
					image = "ProjectBrowser.MissingProject";
				} else if (project is UnknownProject) {
					image = "ProjectBrowser.ProjectWarning";
				} else {
					image = IconService.GetImageForProjectType(project.Language);
				}
				Image largeImage = ResourceService.GetBitmap(image);
				
				// The reference built from the project is the key under which the gallery creates
				// and lists its annotations.
				CodeReference reference = CodeReference.FromProject(project);
				string name = project.Name;
				AnnotationsGalleryPad.Instance.SetElementDescription(name, largeImage);
				AnnotationsGalleryPad.Instance.CreateAnnotation(reference, ResourceService.GetString("Community.Review.AddAnnotation"), name, largeImage);
				AnnotationsGalleryPad.Instance.ShowAnnotations(reference);
			}
		}
	}
}
