namespace LaunchGalrario {
  partial class FormUpdateReport {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.c_ListView = new System.Windows.Forms.ListView();
      this.c_ColumnHeader_File = new System.Windows.Forms.ColumnHeader();
      this.c_ColumnHeader_Url = new System.Windows.Forms.ColumnHeader();
      this.c_ColumnHeader_LocalPath = new System.Windows.Forms.ColumnHeader();
      this.c_ColumnHeader_Status = new System.Windows.Forms.ColumnHeader();
      this.c_Button_Close = new System.Windows.Forms.Button();
      this.c_ImageList = new System.Windows.Forms.ImageList(this.components);
      this.c_ColumnHeader_Comment = new System.Windows.Forms.ColumnHeader();
      this.c_Button_Retry = new System.Windows.Forms.Button();
      this.c_ColumnHeader_Length = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // c_ListView
      // 
      this.c_ListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.c_ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.c_ColumnHeader_File,
            this.c_ColumnHeader_Length,
            this.c_ColumnHeader_Status,
            this.c_ColumnHeader_Url,
            this.c_ColumnHeader_LocalPath,
            this.c_ColumnHeader_Comment});
      this.c_ListView.FullRowSelect = true;
      this.c_ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.c_ListView.Location = new System.Drawing.Point(12, 12);
      this.c_ListView.Name = "c_ListView";
      this.c_ListView.ShowItemToolTips = true;
      this.c_ListView.Size = new System.Drawing.Size(860, 447);
      this.c_ListView.SmallImageList = this.c_ImageList;
      this.c_ListView.TabIndex = 0;
      this.c_ListView.UseCompatibleStateImageBehavior = false;
      this.c_ListView.View = System.Windows.Forms.View.Details;
      // 
      // c_ColumnHeader_File
      // 
      this.c_ColumnHeader_File.Text = "File";
      this.c_ColumnHeader_File.Width = 240;
      // 
      // c_ColumnHeader_Url
      // 
      this.c_ColumnHeader_Url.Text = "Url";
      this.c_ColumnHeader_Url.Width = 300;
      // 
      // c_ColumnHeader_LocalPath
      // 
      this.c_ColumnHeader_LocalPath.Text = "Local Path";
      this.c_ColumnHeader_LocalPath.Width = 300;
      // 
      // c_ColumnHeader_Status
      // 
      this.c_ColumnHeader_Status.Text = "Status";
      this.c_ColumnHeader_Status.Width = 180;
      // 
      // c_Button_Close
      // 
      this.c_Button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.c_Button_Close.Location = new System.Drawing.Point(797, 465);
      this.c_Button_Close.Name = "c_Button_Close";
      this.c_Button_Close.Size = new System.Drawing.Size(75, 23);
      this.c_Button_Close.TabIndex = 1;
      this.c_Button_Close.Text = "&Close";
      this.c_Button_Close.UseVisualStyleBackColor = true;
      this.c_Button_Close.Click += new System.EventHandler(this.c_Button_Close_Click);
      // 
      // c_ImageList
      // 
      this.c_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.c_ImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.c_ImageList.TransparentColor = System.Drawing.Color.Magenta;
      // 
      // c_ColumnHeader_Comment
      // 
      this.c_ColumnHeader_Comment.Text = "Comment";
      this.c_ColumnHeader_Comment.Width = 240;
      // 
      // c_Button_Retry
      // 
      this.c_Button_Retry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.c_Button_Retry.Location = new System.Drawing.Point(716, 465);
      this.c_Button_Retry.Name = "c_Button_Retry";
      this.c_Button_Retry.Size = new System.Drawing.Size(75, 23);
      this.c_Button_Retry.TabIndex = 2;
      this.c_Button_Retry.Text = "&Retry";
      this.c_Button_Retry.UseVisualStyleBackColor = true;
      this.c_Button_Retry.Visible = false;
      this.c_Button_Retry.Click += new System.EventHandler(this.c_Button_Retry_Click);
      // 
      // c_ColumnHeader_Length
      // 
      this.c_ColumnHeader_Length.Text = "Length";
      this.c_ColumnHeader_Length.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // FormUpdateReport
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(884, 500);
      this.Controls.Add(this.c_Button_Retry);
      this.Controls.Add(this.c_Button_Close);
      this.Controls.Add(this.c_ListView);
      this.Name = "FormUpdateReport";
      this.Text = "[Title]";
      this.Load += new System.EventHandler(this.FormUpdateReport_Load);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.ListView c_ListView;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_File;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_Url;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_LocalPath;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_Status;
    private System.Windows.Forms.Button c_Button_Close;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_Comment;
    private System.Windows.Forms.ImageList c_ImageList;
    private System.Windows.Forms.Button c_Button_Retry;
    private System.Windows.Forms.ColumnHeader c_ColumnHeader_Length;
  }
}
