namespace SharpDevelop.Community.Review.Commands {
    using System.Windows.Forms;
    using ICSharpCode.Core;
    
    /// <summary>
    /// Adds a comment to the applicable pad
    /// </summary>
    internal class AddComment : BaseAnnotationCommand {
        
        /// <summary>
        /// Runs the command
        /// </summary>
        public override void Run() {
            // Comments on the element whose annotation is selected in the pad.
            Annotation selected = AnnotationsGalleryPad.Instance.SelectedAnnotation;
            if (selected != null) {
                CodeReference reference = selected.Reference;
                AnnotationsGalleryPad.Instance.CreateAnnotation(reference, ResourceService.GetString("Community.Review.AddAnnotation"), reference.ElementText, reference.DefaultImage);
                AnnotationsGalleryPad.Instance.ShowAnnotations(reference);
            }
        }
    }
}
