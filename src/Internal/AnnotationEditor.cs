/*
 * Implements the dialog that collects an annotation's icon, status, resolution and comment. The
 * constructor localizes labels and adds one flat button per indicator icon name; clicking a button
 * copies its image and name into indicatorButton. It also fills the two combo boxes from the
 * enums' Description attributes. CreateAnnotation turns the current choices into a new Annotation.
 * The icon image list is built once and also used by the comments gallery.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace SharpDevelop.Community.Review.Internal
{
	internal partial class AnnotationEditor : Form
	{
		/// <summary>
		/// These names serve as both image list keys and stored IndicatorIcon values, and the
		/// constructor indexes this array by image position, so order matters.
		/// </summary>
		static string[] indicatorImageNames = new string[] {
			"Icons.16x16.Information", "Icons.16x16.Warning", "Icons.16x16.Error", "Icons.16x16.Options", "Icons.16x16.Question", "Icons.16x16.RunAllIcon", "Icons.16x16.UndoIcon", "Icons.16x16.RedoIcon", "Community.Icons.Annotation", "Community.Icons.ImportFxCopAnnotations"
		};
		
		static ImageList s_indicatorImages;
		internal static ImageList IndicatorImages {
			get {
				// Built on first access and then reused by every editor and gallery.
				if (s_indicatorImages == null) {
					s_indicatorImages = new ImageList();
					s_indicatorImages.ColorDepth = ColorDepth.Depth32Bit;
					foreach (string s in indicatorImageNames) {
						Image image = ResourceService.GetBitmap(s);
						s_indicatorImages.Images.Add(s, image);
					}
				}
				return s_indicatorImages;
			}
		}

		public AnnotationEditor()
		{
			InitializeComponent();
			
			this.statusLabel.Text = ResourceService.GetString("Community.Review.EditorStatusLabel");
			this.resolutionLabel.Text = ResourceService.GetString("Community.Review.EditorResolutionLabel");
			this.OKbutton.Text = ResourceService.GetString("Global.OKButtonText");
			this.cancelButton.Text = ResourceService.GetString("Global.CancelButtonText");
			
			int x = 0;
			int y = 0;
			
			// The image list holds one image per name, so its count equals the array's length.
			for (int i = 0; i < AnnotationEditor.IndicatorImages.Images.Count; i++) {
				string name = indicatorImageNames[i];
				
				// Instead of using a ListView, we create our own widget...
				Button box = new Button();
				box.Image = ResourceService.GetBitmap(name);
				box.Tag = name;
				box.Size = new Size(32, 32);
				box.Location = new Point(x, y);
				box.FlatStyle = FlatStyle.Flat;
				box.FlatAppearance.BorderSize = 0;
				box.Click += this.ClickIndicatorIcon;
				
				// box is declared inside the loop body, so each handler captures and highlights
				// its own button.
				box.MouseEnter += delegate {
					box.BackColor = SystemColors.MenuHighlight;
				};
				box.MouseLeave += delegate {
					box.BackColor = SystemColors.Control;
				};
				
				this.iconOptions.Controls.Add(box);
				
				x += 32;
				// A button is placed every 32 pixels, wrapping once x reaches the panel width.
				// With ten icons x ends at 320, below the designer width of 422, so all icons sit
				// in one row.
				if (x >= this.iconOptions.Width) {
					y += 32;
					x = 0;
				}
			}
			
			this.AddFields(statusOptions, typeof(CodeAnnotationStatus));
			this.AddFields(resolutionOptions, typeof(CodeAnnotationResolution));
			// Preselecting the first entries keeps SelectedIndex from being -1 in
			// CreateAnnotation.
			this.statusOptions.SelectedIndex = 0;
			this.resolutionOptions.SelectedIndex = 0;
			
			// Same key as Annotation's icon fallback.
			this.indicatorButton.Image = ResourceService.GetBitmap("Icons.16x16.Options");
			this.indicatorButton.Tag = "Icons.16x16.Options";
		}
		
		public Annotation CreateAnnotation(CodeReference reference)
		{
			Annotation annotation = new Annotation(reference);
			annotation.IndicatorIcon = (string) this.indicatorButton.Tag;
			annotation.Comment = this.commentsText.Text;
			
			// Maps a combo index to an enum value by position. This relies on the items being
			// added in the order Enum.GetValues returns, which is sorted by value, with one item
			// per member.
			CodeAnnotationResolution resolution = ((CodeAnnotationResolution[]) Enum.GetValues(typeof(CodeAnnotationResolution)))[this.resolutionOptions.SelectedIndex];
			CodeAnnotationStatus status = ((CodeAnnotationStatus[]) Enum.GetValues(typeof(CodeAnnotationStatus)))[this.statusOptions.SelectedIndex];
			
			annotation.Resolution = resolution;
			annotation.Status = status;
			
			return annotation;
		}
		
		public void SetElementDescription(string text, Image icon)
		{
			this.pictureBox.Image = icon;
			this.elementName.Text = text;
		}
		
		private void AddFields(ComboBox target, Type type)
		{
			// Fields without a Description, such as the enum's underlying value field, are skipped
			// by the length check.
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo field in fields) {
				DescriptionAttribute[] descrip = (DescriptionAttribute[]) field.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (descrip.Length > 0) {
					// Resolves the "${res:...}" key to localized text.
					target.Items.Add(StringParser.Parse(descrip[0].Description));
				}
			}
		}
		
		private void ClickIndicatorIcon(object sender, EventArgs e)
		{
			Button button = (Button) sender;
			this.indicatorButton.Image = button.Image;
			// Tag carries the icon name that CreateAnnotation stores as IndicatorIcon.
			this.indicatorButton.Tag = button.Tag;
		}
	}
}
