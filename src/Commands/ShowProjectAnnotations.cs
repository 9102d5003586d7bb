/*
 * Shows the annotations of the current project in the gallery pad without creating one. It chooses
 * the icon by project kind, the same way as the new project annotation command, and uses the
 * project name as the element description. Nothing happens when no project is open.
 */
using System.Drawing;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Project;

namespace SharpDevelop.Community.Review.Commands
{
	/// <summary>
	/// Shows the review gallery for the current project. Doesn't do anything else.
	/// </summary>
	internal class ShowProjectAnnotations : BaseAnnotationCommand
	{
		public override void Run()
		{
			IProject project = ProjectService.CurrentProject;
			if (project != null) {
				string image;
				if (project == null || project is MissingProject) {
					image = "ProjectBrowser.MissingProject";
				} else if (project is UnknownProject) {
					image = "ProjectBrowser.ProjectWarning";
				} else {
					image = IconService.GetImageForProjectType(project.Language);
				}
				Image largeImage = ResourceService.GetBitmap(image);
				
				// The reference must be built the same way as in the project annotation command
				// for both to list the same annotations.
				CodeReference reference = CodeReference.FromProject(project);
				string name = project.Name;
				AnnotationsGalleryPad.Instance.SetElementDescription(name, largeImage);
				AnnotationsGalleryPad.Instance.ShowAnnotations(reference);
			}
		}
	}
}
