/*
 * Shows the review annotations stored for one code reference at a time, with a right-aligned
 * toolbar drop-down that lists the annotated elements of the open solution. Picking a drop-down
 * entry, creating an annotation, running a command or a solution event all end in ShowAnnotations.
 * That method either clears the view and raises a placeholder label, or gets the store from
 * AnnotationsService and hands the matching annotations to the gallery. A static instance, which
 * each constructor overwrites, lets commands and the service reach the pad through Instance. The
 * class browser tree view is looked up once and cached statically.
 */
namespace SharpDevelop.Community.Review {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Internal;
    using ICSharpCode.Core;
    using ICSharpCode.SharpDevelop.Project;
    using System.Drawing;
    using ICSharpCode.SharpDevelop.Gui;
    using ICSharpCode.SharpDevelop.Gui.ClassBrowser;
    using ICSharpCode.SharpDevelop;

    public class AnnotationsGalleryPad : AbstractPadContent {
        
        private CommentsGallery gallery;
        
        private ToolStrip toolStrip;
        
        private Panel contentPanel;
        
        private ToolStripDropDownButton currentSelection;
        
        private Label emptyMessage;
        
        /// <summary>
        /// Shared by every pad and set by the first successful search in FindClassBrowserSelection;
        /// it stays null until an ExtTreeView is found among the class browser pad's controls.
        /// </summary>
        private static ExtTreeView classBrowserTreeView = null;
        
        private static AnnotationsGalleryPad instance;
        
        /// <summary>
        /// Creates a pad only when none exists yet; because the constructor also assigns instance,
        /// a pad built elsewhere first is the one returned here.
        /// </summary>
        public static AnnotationsGalleryPad Instance {
            get {
                if (instance == null) {
                    instance = new AnnotationsGalleryPad();
                }
                return instance;
            }
        }
        
        /// <summary>
        /// Commands such as delete and add comment act on whatever the gallery currently has
        /// selected.
        /// </summary>
        public Annotation SelectedAnnotation {
            get {
                return this.gallery.SelectedAnnotation;
            }
        }
        
        public AnnotationsGalleryPad() {
            // Assigned before anything else, so Instance, used later by the service's event
            // handlers and by commands, returns this pad instead of building a second one.
            AnnotationsGalleryPad.instance = this;
            this.toolStrip = ToolbarService.CreateToolStrip(this, "/SharpDevelop/Pads/SharpDevelopCommunityReview/Toolbar");
            this.currentSelection = new ToolStripDropDownButton();
            this.currentSelection.Alignment = ToolStripItemAlignment.Right;
            this.currentSelection.Overflow = ToolStripItemOverflow.Never;
            this.currentSelection.DropDown.LayoutStyle = ToolStripLayoutStyle.Table;
            this.currentSelection.DropDownOpening += new EventHandler(this.CurrentSelectionDropDownOpening);
            this.toolStrip.Items.Add(this.currentSelection);
            gallery = new CommentsGallery();
            contentPanel = new Panel();
            this.emptyMessage = new Label();
            emptyMessage.BackColor = Color.White;
            emptyMessage.ForeColor = Color.Gray;
            emptyMessage.Dock = DockStyle.Fill;
            emptyMessage.TextAlign = ContentAlignment.MiddleCenter;
            emptyMessage.Text = StringParser.Parse("${res:Community.Review.EmptyMessage}");
            // The placeholder fills the whole panel, and whether it or the gallery is seen depends
            // only on z-order, which ShowAnnotations switches with BringToFront and SendToBack.
            contentPanel.Controls.Add(toolStrip);
            contentPanel.Controls.Add(gallery);
            contentPanel.Controls.Add(emptyMessage);
            // The gallery sits under the toolbar and is anchored on all sides, so it stretches
            // with the panel while keeping its top offset.
            gallery.Top = toolStrip.Bottom;
            gallery.Width = contentPanel.Width;
            gallery.Height = (contentPanel.Height - gallery.Top);
            gallery.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            // Starts in the empty state: no element text or image, no drop-down items, placeholder
            // on top.
            ShowAnnotations(null);
            // Both solution events refresh the toolbar items, because conditions such as
            // ImportFxCopAnnotations.IsEnabled depend on the current project.
            ProjectService.SolutionClosed += new EventHandler(
                        delegate(object sender, EventArgs e) {
                            this.UpdateToolbarEnablement();
                        });
            ProjectService.SolutionLoaded += new EventHandler<SolutionEventArgs>(
                        delegate(object sender, SolutionEventArgs e) {
                            this.UpdateToolbarEnablement();
                        });
            // AnnotationsService listens to the solution events from the add-in's start.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AnnotationsService).TypeHandle);
        }
        
        /// <summary>
        /// A name of 50 characters shows as its first 45 followed by "...", so 48 in all. A null
        /// description throws at the Length check.
        /// </summary>
        public void SetElementDescription(string elementDescription, Image elementImage) {
            string text = null;
            if (elementDescription.Length > 45) {
                text = (elementDescription.Substring(0, 45) + "...");
            }
            else {
                text = elementDescription;
            }
            this.currentSelection.Image = elementImage;
            this.currentSelection.Text = text;
        }

        /// <summary>
        /// A null reference clears the gallery, the drop-down items and the toolbar text and image,
        /// and puts the placeholder in front. Otherwise the placeholder goes behind, and only store
        /// annotations whose reference equals this one (same type and text) are shown. The toolbar
        /// text is left alone, so callers set it with SetElementDescription.
        /// </summary>
        public void ShowAnnotations(CodeReference reference) {
            if (reference == null) {
                this.gallery.ClearAnnotations();
                currentSelection.Image = null;
                currentSelection.Text = string.Empty;
                currentSelection.DropDown.Items.Clear();
                emptyMessage.BringToFront();
            }
            else {
                emptyMessage.SendToBack();
                AnnotationStore store = AnnotationsService.GetOrCreateStore();
                IEnumerable<Annotation> annots = 
                    AnnotationsService.FilterForAnnotations(
                        store.Annotations, 
                        reference);
                this.gallery.ShowAnnotations(annots);
            }
        }
        
        /// <summary>
        /// This only updates the gallery view and saves; adding the note to the store's list is
        /// left to the caller, as CreateAnnotation does.
        /// </summary>
        public void AddAnnotation(Annotation annotation) {
            this.gallery.AddAnnotation(annotation);
            AnnotationsService.SaveStore();
        }
        
        /// <summary>
        /// The editor runs modally, and any result other than OK changes nothing. On OK the note is
        /// shown in the gallery, which saves the store, and only afterwards is it added to the
        /// store's list. The explicit store.Save(null) that follows is therefore the save that
        /// writes the new note.
        /// </summary>
        internal void CreateAnnotation(CodeReference reference, string caption, string elementText, Image elementImage) {
            AnnotationEditor editor = new AnnotationEditor();
            editor.SetElementDescription(elementText, elementImage);
            editor.Text = caption;
            DialogResult result = editor.ShowDialog();
            if (result == DialogResult.OK) {
                Annotation note = editor.CreateAnnotation(reference);
                AnnotationsGalleryPad.Instance.AddAnnotation(note);
                AnnotationStore store = AnnotationsService.GetOrCreateStore();
                store.Annotations.Add(note);
                store.Save(null);
                AnnotationsGalleryPad.Instance.SetElementDescription(elementText, elementImage);
            }
        }
        
        /// <summary>
        /// Only the direct children of the class browser's control are searched. The first
        /// ExtTreeView found is cached for every later call, and null is returned while none
        /// exists.
        /// </summary>
        internal static ExtTreeNode FindClassBrowserSelection() {
            if (classBrowserTreeView == null) {
                foreach (Control control in ClassBrowserPad.Instance.Control.Controls) {
                    classBrowserTreeView = (control as ExtTreeView);
                    if (classBrowserTreeView != null) {
                        break;
                    }
                }
            }
            if (classBrowserTreeView == null) {
                return null;
            }
            else {
                return (ExtTreeNode)classBrowserTreeView.SelectedNode;
            }
        }

        public override Control Control {
            get {
                return contentPanel;
            }
        }

        /// <summary>
        /// Called after a language change; both the gallery text and the placeholder text are
        /// re-read from resources.
        /// </summary>
        public override void RedrawContent() {
            base.RedrawContent();
            this.gallery.FixUpForLocalization();
            emptyMessage.Text = StringParser.Parse("${res:Community.Review.EmptyMessage}");
        }

        /// <summary>
        /// Without an open solution the previous items are kept. Otherwise the list is rebuilt on
        /// every opening so it matches the store's current references.
        /// </summary>
        private void CurrentSelectionDropDownOpening(object sender, EventArgs e) {
            if (ProjectService.OpenSolution == null) {
                return;
            }
            if (this.currentSelection.DropDown.Items != null) {
                this.currentSelection.DropDown.Items.Clear();
                int i = 0;
                // Show up to 30 other items
                foreach (CodeReference reference in AnnotationsService.GetOrCreateStore().Annotations.UniqueReferences) {
                    // The counter is raised before the check, so the 31st reference breaks out.
                    // Because UniqueReferences is sorted by element text, these are the first 30
                    // alphabetically.
                    i++;
                    if (i > 30) {
                        break;
                    }
                    string result = null;
                    // A 70-character element text becomes its first 60 characters plus "..."; the
                    // untruncated text stays in the tooltip.
                    if (reference.ElementText.Length > 60) {
                        result = (reference.ElementText.Substring(0, 60) + "...");
                    }
                    else {
                        result = reference.ElementText;
                    }
                    // The handler reads the reference back from the clicked item's Tag, so no loop
                    // variable is captured. It passes the menu text, which may already be
                    // shortened to 60, to SetElementDescription, which cuts it again to 45.
                    EventHandler clickHandler = new EventHandler(
                        delegate(object sender2, EventArgs e2) {
                            ToolStripMenuItem item = (ToolStripMenuItem)sender2;
                            AnnotationsGalleryPad.Instance.SetElementDescription(item.Text, item.Image);
                            AnnotationsGalleryPad.Instance.ShowAnnotations((CodeReference)item.Tag);
                        });
                    ToolStripItem menuItem = currentSelection.DropDown.Items.Add(result, reference.DefaultImage, clickHandler);
                    menuItem.ToolTipText = reference.ElementText;
                    menuItem.Tag = reference;
                }
            }
        }
        
        /// <summary>
        /// Re-evaluates the condition of every toolbar item, so commands such as the FxCop import
        /// enable or disable as projects open and close.
        /// </summary>
        private void UpdateToolbarEnablement() {
            if (toolStrip != null) {
                ToolbarService.UpdateToolbar(toolStrip);
            }
        }
    }
}
