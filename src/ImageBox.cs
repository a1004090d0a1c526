/*
 * Shows one image stretched to fill an inner panel, above a bottom strip holding zoom buttons, a
 * scale list and a save button. Assigning FileName reads the image from disk into a field that the
 * panel's Paint handler draws. Resizing the control invalidates the panel so the image is redrawn
 * at the new size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarveVik.Finance.Shared
{
	/// <summary>
	/// ImageBox 的摘要说明。
	/// </summary>
	public class ImageBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel panel1;
		internal System.Windows.Forms.Panel pnlImage;
		private System.Windows.Forms.Button btZoomOut;
		private System.Windows.Forms.Button btZoomIn;
		private System.Windows.Forms.ComboBox cboMultiple;
		private Button btSave;
		private Image image;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string fileName = null;

		public ImageBox()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.pnlImage.BackColor = Color.FromKnownColor(KnownColor.Window);
			this.pnlImage.Paint += new PaintEventHandler(pnlImage_Paint);
			this.Resize += new EventHandler(ImageBox_Resize);
		}
		
		public string FileName
		{
			set
			{
				this.fileName = value;
				// The file is read as soon as the name is assigned, so a missing or unreadable
				// file throws here rather than at paint time. There is no getter. The image shown
				// before is released, with its file, once the new one is read.
				Image previous = this.image;
				this.image = Image.FromFile(value);
				if (previous != null)
					previous.Dispose();
			}
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The image from Image.FromFile keeps its file open until disposed, so it is
				// released here along with the control.
				if (image != null)
					image.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this.btSave = new System.Windows.Forms.Button();
            this.cboMultiple = new System.Windows.Forms.ComboBox();
            this.btZoomIn = new System.Windows.Forms.Button();
            this.btZoomOut = new System.Windows.Forms.Button();
            this.pnlImage = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btSave);
            this.panel1.Controls.Add(this.cboMultiple);
            this.panel1.Controls.Add(this.btZoomIn);
            this.panel1.Controls.Add(this.btZoomOut);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 200);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(532, 4);
            this.panel1.TabIndex = 0;
            // 
            // btSave
            // 
            this.btSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btSave.Location = new System.Drawing.Point(436, -24);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(90, 23);
            this.btSave.TabIndex = 3;
            this.btSave.Text = "另存(&A)";
            // 
            // cboMultiple
            // 
            this.cboMultiple.Items.AddRange(new object[] {
            "25%",
            "50%",
            "100%",
            "150%",
            "200%",
            "最佳"});
            this.cboMultiple.Location = new System.Drawing.Point(212, 8);
            this.cboMultiple.Name = "cboMultiple";
            this.cboMultiple.Size = new System.Drawing.Size(121, 20);
            this.cboMultiple.TabIndex = 2;
            // 
            // btZoomIn
            // 
            this.btZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btZoomIn.Location = new System.Drawing.Point(104, -24);
            this.btZoomIn.Name = "btZoomIn";
            this.btZoomIn.Size = new System.Drawing.Size(90, 23);
            this.btZoomIn.TabIndex = 1;
            this.btZoomIn.Text = "缩小(&I)";
            // 
            // btZoomOut
            // 
            this.btZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btZoomOut.Location = new System.Drawing.Point(8, -24);
            this.btZoomOut.Name = "btZoomOut";
            this.btZoomOut.Size = new System.Drawing.Size(90, 23);
            this.btZoomOut.TabIndex = 0;
            this.btZoomOut.Text = "放大(&O)";
            // 
            // pnlImage
            // 
            this.pnlImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Location = new System.Drawing.Point(0, 0);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(532, 200);
            this.pnlImage.TabIndex = 1;
            // 
            // ImageBox
            // 
            this.Controls.Add(this.pnlImage);
            this.Controls.Add(this.panel1);
            this.Name = "ImageBox";
            this.Size = new System.Drawing.Size(532, 204);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void pnlImage_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn before FileName is set or while the panel has no area. The aspect
			// ratio is not kept: a 400x300 image in a 532x200 panel is drawn at 532x200.
			if(this.image != null && this.pnlImage.Width > 0 && this.pnlImage.Height > 0)
				e.Graphics.DrawImage(this.image, 0, 0, this.pnlImage.Width, this.pnlImage.Height);
		}

		/// <summary>
		/// Without this, only newly exposed strips would repaint, leaving the rest of the image at
		/// its old scale.
		/// </summary>
		private void ImageBox_Resize(object sender, EventArgs e)
		{
			// 用于在改变大小时刷新图片
			this.pnlImage.Invalidate();
		}
	}
}
