namespace SharpDevelop.Community.Review.Internal {
	partial class CommentsGallery {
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
			this.annotationsList = new System.Windows.Forms.ListView();
			this.headerDateL = new System.Windows.Forms.ColumnHeader();
			this.headerCreatorL = new System.Windows.Forms.ColumnHeader();
			this.headerCommentL = new System.Windows.Forms.ColumnHeader();
			this.headerStatus = new System.Windows.Forms.ColumnHeader();
			this.headerResolution = new System.Windows.Forms.ColumnHeader();
			System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// columnHeader1
			//
			columnHeader1.Text = "";
			columnHeader1.Width = 21;
			//
			// annotationsList
			//
			this.annotationsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									columnHeader1,
									this.headerDateL,
									this.headerCreatorL,
									this.headerCommentL,
									this.headerStatus,
									this.headerResolution});
			this.annotationsList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.annotationsList.FullRowSelect = true;
			this.annotationsList.GridLines = true;
			this.annotationsList.Location = new System.Drawing.Point(0, 0);
			this.annotationsList.Name = "annotationsList";
			this.annotationsList.ShowItemToolTips = true;
			this.annotationsList.Size = new System.Drawing.Size(550, 306);
			this.annotationsList.TabIndex = 2;
			this.annotationsList.UseCompatibleStateImageBehavior = false;
			this.annotationsList.View = System.Windows.Forms.View.Details;
			this.annotationsList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AnnotationsListMouseMove);
			//
			// headerDateL
			//
			this.headerDateL.Text = "${Date}";
			//
			// headerCreatorL
			//
			this.headerCreatorL.Text = "${Creator}";
			//
			// headerCommentL
			//
			this.headerCommentL.Text = "${Comment}";
			this.headerCommentL.Width = 263;
			//
			// CommentsGallery
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.annotationsList);
			this.Name = "CommentsGallery";
			this.Size = new System.Drawing.Size(550, 306);
			this.ResumeLayout(false);
		}
		#endregion
		private System.Windows.Forms.ColumnHeader headerResolution;
		private System.Windows.Forms.ColumnHeader headerStatus;
		private System.Windows.Forms.ColumnHeader headerDateL;
		private System.Windows.Forms.ColumnHeader headerCreatorL;
		private System.Windows.Forms.ColumnHeader headerCommentL;
		private System.Windows.Forms.ListView annotationsList;
	}
}
