using System;
using System.Collections.Generic;

namespace PhotoCenter.Controls
   {
   public partial class PicPathTree
      {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
         {
         if (disposing && (components != null))
            {
            components.Dispose();
            }
         base.Dispose(disposing);
         }

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PicPathTree));
          this.treeList1 = new DevExpress.XtraTreeList.TreeList();
          this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
          this.colFolder = new DevExpress.XtraTreeList.Columns.TreeListColumn();
          this.colChecked = new DevExpress.XtraTreeList.Columns.TreeListColumn();
          this.imageList1 = new System.Windows.Forms.ImageList(this.components);
          this.imageList2 = new System.Windows.Forms.ImageList(this.components);
          ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
          this.SuspendLayout();
          // 
          // treeList1
          // 
          this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colFolder,
            this.colChecked});
          this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.treeList1.Location = new System.Drawing.Point(0, 0);
          this.treeList1.Name = "treeList1";
          this.treeList1.OptionsBehavior.Editable = false;
          this.treeList1.OptionsView.EnableAppearanceEvenRow = true;
          this.treeList1.SelectImageList = this.imageList1;
          this.treeList1.Size = new System.Drawing.Size(486, 409);
          this.treeList1.StateImageList = this.imageList2;
          this.treeList1.TabIndex = 2;
          this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseDown);
          this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
          this.treeList1.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList1_GetSelectImage);
          this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
          this.treeList1.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
          // 
          // colName
          // 
          this.colName.FieldName = "Name";
          this.colName.MinWidth = 43;
          this.colName.Name = "colName";
          this.colName.Visible = true;
          this.colName.VisibleIndex = 0;
          // 
          // colFolder
          // 
          this.colFolder.Caption = "Folder";
          this.colFolder.FieldName = "Folder";
          this.colFolder.Name = "colFolder";
          // 
          // colChecked
          // 
          this.colChecked.Caption = "Checked";
          this.colChecked.FieldName = "Checked";
          this.colChecked.Name = "colChecked";
          // 
          // imageList1
          // 
          this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
          this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
          this.imageList1.Images.SetKeyName(0, "");
          this.imageList1.Images.SetKeyName(1, "");
          this.imageList1.Images.SetKeyName(2, "");
          this.imageList1.Images.SetKeyName(3, "");
          // 
          // imageList2
          // 
          this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
          this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
          this.imageList2.Images.SetKeyName(0, "");
          this.imageList2.Images.SetKeyName(1, "");
          this.imageList2.Images.SetKeyName(2, "");
          // 
          // PicPathTree
          // 
          this.Controls.Add(this.treeList1);
          this.Name = "PicPathTree";
          this.Size = new System.Drawing.Size(486, 409);
          this.Load += new System.EventHandler(this.PathTree_Load);
          ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
          this.ResumeLayout(false);

          }

      #endregion

      private DevExpress.XtraTreeList.TreeList treeList1;
      private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
      private DevExpress.XtraTreeList.Columns.TreeListColumn colFolder;
      private DevExpress.XtraTreeList.Columns.TreeListColumn colChecked;
      private System.Windows.Forms.ImageList imageList2;
      private System.Windows.Forms.ImageList imageList1;
      }
   }
