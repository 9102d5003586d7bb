namespace SharpDevelop.Community.Review.Commands {
    using System.Windows.Forms;
    
    /// <summary>
    /// Adds a comment to the applicable pad
    /// </summary>
    internal class AddComment : BaseAnnotationCommand {
        
        /// <summary>
        /// Runs the command
        /// </summary>
        public override void Run() {
        }
    }
}
