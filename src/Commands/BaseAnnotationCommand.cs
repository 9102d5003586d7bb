namespace SharpDevelop.Community.Review.Commands {
    using ICSharpCode.Core;
    using ICSharpCode.SharpDevelop.Dom;
    using ICSharpCode.SharpDevelop.Gui.ClassBrowser;
    using ICSharpCode.SharpDevelop;
    using ICSharpCode.SharpDevelop.Gui;
    using System.Drawing;
    
    /// <summary>
    /// Base class for commands added to the 
    /// annotation gallery pad
    /// </summary>
    internal abstract class BaseAnnotationCommand : AbstractMenuCommand {
        
        /// <summary>
        /// Gets the current class selected in the class browser.  Can be null
        /// if nothing is selected.
        /// </summary>
        public static IClass CurrentClass {
            get {
                ExtTreeNode selectedNode = AnnotationsGalleryPad.FindClassBrowserSelection();
                ClassNode currentNode = (selectedNode as ClassNode);
                if (currentNode == null) {
                    return null;
                }
                return currentNode.Class;
            }
        }
        
        /// <summary>
        /// Gets the current member selected in the class browser.  Can be null
        /// if nothing is selected.
        /// </summary>
        public static IMember CurrentMember {
            get {
                ExtTreeNode selectedNode = AnnotationsGalleryPad.FindClassBrowserSelection();
                MemberNode currentNode = (selectedNode as MemberNode);
                if (currentNode == null) {
                    return null;
                }
                return currentNode.Member;
            }
        }
        
        /// <summary>
        /// Gets data that's based on the currently selected option in the class browser.
        /// </summary>
        /// <param name="elementText">Text that describes the currently selected option</param>
        /// <param name="elementImage">Image that represents the currently selected option</param>
        /// <param name="reference">Code reference for the element.  Can be null if nothing
        /// is selected.
        /// </param>
        internal static void GetDefaultData(out string elementText, out Image elementImage, out CodeReference reference) {
            // The outputs start as null with icon index 13, which is also the fallback icon in
            // DefaultImage.
            elementText = null;
            reference = null;
            int icon = 13;
            // A selected class takes precedence; a member is checked only when no class node is
            // selected.
            IClass @class = CurrentClass;
            if (@class == null) {
                IMember member = CurrentMember;
                if (member != null) {
                    elementText = member.FullyQualifiedName;
                    icon = ClassBrowserIconService.GetIcon(member);
                    // This can still be null for a member kind that FromMember does not handle.
                    reference = CodeReference.FromMember(member);
                }
            }
            else {
                elementText = @class.FullyQualifiedName;
                icon = ClassBrowserIconService.GetIcon(@class);
                reference = CodeReference.FromClass(@class);
            }
            elementImage = ClassBrowserIconService.ImageList.Images[icon];
        }
        
        /// <summary>
        /// These commands are all enabled!
        /// </summary>
        public override bool IsEnabled {
            get {
                return true;
            }
            set {
            }
        }
    }
}
