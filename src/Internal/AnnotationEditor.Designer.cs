namespace SharpDevelop.Community.Review.Internal {
	partial class AnnotationEditor {
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)){
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusLabel = new System.Windows.Forms.Label();
			this.resolutionLabel = new System.Windows.Forms.Label();
			this.statusOptions = new System.Windows.Forms.ComboBox();
			this.resolutionOptions = new System.Windows.Forms.ComboBox();
			this.commentLabel = new System.Windows.Forms.Label();
			this.commentsText = new System.Windows.Forms.TextBox();
			this.elementName = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.OKbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.indicatorButton = new System.Windows.Forms.Button();
			this.iconOptions = new System.Windows.Forms.FlowLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// statusLabel
			//
			this.statusLabel.Location = new System.Drawing.Point(2, 135);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(100, 23);
			this.statusLabel.TabIndex = 0;
			this.statusLabel.Text = "Status";
			//
			// resolutionLabel
			//
			this.resolutionLabel.Location = new System.Drawing.Point(2, 162);
			this.resolutionLabel.Name = "resolutionLabel";
			this.resolutionLabel.Size = new System.Drawing.Size(100, 23);
			this.resolutionLabel.TabIndex = 1;
			this.resolutionLabel.Text = "Resolution";
			//
			// statusOptions
			//
			this.statusOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.statusOptions.FormattingEnabled = true;
			this.statusOptions.Location = new System.Drawing.Point(109, 132);
			this.statusOptions.Name = "statusOptions";
			this.statusOptions.Size = new System.Drawing.Size(314, 21);
			this.statusOptions.TabIndex = 2;
			//
			// resolutionOptions
			//
			this.resolutionOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resolutionOptions.FormattingEnabled = true;
			this.resolutionOptions.Location = new System.Drawing.Point(109, 159);
			this.resolutionOptions.Name = "resolutionOptions";
			this.resolutionOptions.Size = new System.Drawing.Size(314, 21);
			this.resolutionOptions.TabIndex = 3;
			//
			// commentLabel
			//
			this.commentLabel.Location = new System.Drawing.Point(2, 191);
			this.commentLabel.Name = "commentLabel";
			this.commentLabel.Size = new System.Drawing.Size(100, 23);
			this.commentLabel.TabIndex = 4;
			this.commentLabel.Text = "Comment";
			//
			// commentsText
			//
			this.commentsText.Location = new System.Drawing.Point(109, 188);
			this.commentsText.Multiline = true;
			this.commentsText.Name = "commentsText";
			this.commentsText.Size = new System.Drawing.Size(315, 104);
			this.commentsText.TabIndex = 5;
			//
			// elementName
			//
			this.elementName.Location = new System.Drawing.Point(76, 12);
			this.elementName.Name = "elementName";
			this.elementName.Size = new System.Drawing.Size(347, 30);
			this.elementName.TabIndex = 6;
			this.elementName.Text = "...";
			this.elementName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// pictureBox
			//
			this.pictureBox.Location = new System.Drawing.Point(40, 12);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(30, 32);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 7;
			this.pictureBox.TabStop = false;
			//
			// OKbutton
			//
			this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKbutton.Location = new System.Drawing.Point(268, 299);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(75, 23);
			this.OKbutton.TabIndex = 8;
			this.OKbutton.Text = "OK";
			this.OKbutton.UseVisualStyleBackColor = true;
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(349, 299);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			//
			// indicatorButton
			//
			this.indicatorButton.FlatAppearance.BorderSize = 0;
			this.indicatorButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.indicatorButton.Location = new System.Drawing.Point(2, 12);
			this.indicatorButton.Name = "indicatorButton";
			this.indicatorButton.Size = new System.Drawing.Size(32, 32);
			this.indicatorButton.TabIndex = 10;
			this.indicatorButton.UseVisualStyleBackColor = true;
			//
			// iconOptions
			//
			this.iconOptions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.iconOptions.Location = new System.Drawing.Point(2, 51);
			this.iconOptions.Name = "iconOptions";
			this.iconOptions.Size = new System.Drawing.Size(422, 75);
			this.iconOptions.TabIndex = 11;
			//
			// AnnotationEditor
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(429, 336);
			this.Controls.Add(this.iconOptions);
			this.Controls.Add(this.elementName);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.commentsText);
			this.Controls.Add(this.indicatorButton);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.statusOptions);
			this.Controls.Add(this.commentLabel);
			this.Controls.Add(this.resolutionOptions);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.resolutionLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AnnotationEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create annotation for ${class}";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private System.Windows.Forms.Panel iconOptions;
		private System.Windows.Forms.Button indicatorButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label elementName;
		private System.Windows.Forms.TextBox commentsText;
		private System.Windows.Forms.Label commentLabel;
		private System.Windows.Forms.ComboBox resolutionOptions;
		private System.Windows.Forms.ComboBox statusOptions;
		private System.Windows.Forms.Label resolutionLabel;
		private System.Windows.Forms.Label statusLabel;
	}
}
