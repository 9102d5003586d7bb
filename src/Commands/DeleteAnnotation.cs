/*
 * Removes the pad's selected annotation from the current store's list and redisplays that
 * annotation's element; the removal is not saved by this command.
 */
namespace SharpDevelop.Community.Review.Commands {
    /// <summary>
    /// Deletes an annotation
    /// </summary>
    internal class DeleteAnnotation : BaseAnnotationCommand {
        
        /// <summary>
        /// Runs the command
        /// </summary>
        public override void Run() {
            Annotation selected = AnnotationsGalleryPad.Instance.SelectedAnnotation;
            if (selected != null) {
                AnnotationsService.GetOrCreateStore().Annotations.Remove(selected);
                AnnotationsGalleryPad.Instance.ShowAnnotations(selected.Reference);
            }
        }
    }
}
