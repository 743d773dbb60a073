using NETLIB.NETCLASS;
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace OnlineExeUpdator
{
    partial class BASE_CheckFrm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BASE_CheckFrm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbOut = new DevExpress.XtraEditors.LabelControl();
            this.lbUp = new DevExpress.XtraEditors.LabelControl();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            this.btnProceed = new DevExpress.XtraEditors.SimpleButton();
            this.ProgPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lbOut);
            this.panel1.Controls.Add(this.lbUp);
            this.panel1.Controls.Add(this.btnUpdate);
            this.panel1.Controls.Add(this.btnProceed);
            this.panel1.Controls.Add(this.ProgPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(464, 177);
            this.panel1.TabIndex = 0;
            // 
            // lbOut
            // 
            this.lbOut.Appearance.Font = new System.Drawing.Font("Calibri", 26.25F);
            this.lbOut.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("lbOut.Appearance.Image")));
            this.lbOut.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbOut.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lbOut.Location = new System.Drawing.Point(22, 45);
            this.lbOut.Name = "lbOut";
            this.lbOut.Size = new System.Drawing.Size(270, 42);
            this.lbOut.TabIndex = 5;
            this.lbOut.Text = "POS is out dated";
            this.lbOut.Visible = false;
            // 
            // lbUp
            // 
            this.lbUp.Appearance.Font = new System.Drawing.Font("Calibri", 26.25F);
            this.lbUp.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("lbUp.Appearance.Image")));
            this.lbUp.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbUp.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lbUp.Location = new System.Drawing.Point(22, 45);
            this.lbUp.Name = "lbUp";
            this.lbUp.Size = new System.Drawing.Size(278, 42);
            this.lbUp.TabIndex = 4;
            this.lbUp.Text = "POS is up to date";
            this.lbUp.Visible = false;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Appearance.Font = new System.Drawing.Font("Calibri", 18F);
            this.btnUpdate.Appearance.Options.UseFont = true;
            this.btnUpdate.Location = new System.Drawing.Point(333, 113);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(117, 55);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Visible = false;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnProceed
            // 
            this.btnProceed.Appearance.Font = new System.Drawing.Font("Calibri", 18F);
            this.btnProceed.Appearance.Options.UseFont = true;
            this.btnProceed.Location = new System.Drawing.Point(333, 113);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new System.Drawing.Size(117, 55);
            this.btnProceed.TabIndex = 2;
            this.btnProceed.Text = "Proceed";
            this.btnProceed.Visible = false;
            this.btnProceed.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // ProgPanel
            // 
            this.ProgPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ProgPanel.Appearance.Font = new System.Drawing.Font("Calibri", 26.25F);
            this.ProgPanel.Appearance.Options.UseBackColor = true;
            this.ProgPanel.Appearance.Options.UseFont = true;
            this.ProgPanel.AppearanceCaption.Font = new System.Drawing.Font("Calibri", 26.25F);
            this.ProgPanel.AppearanceCaption.Options.UseFont = true;
            this.ProgPanel.AppearanceDescription.Font = new System.Drawing.Font("Calibri", 20.25F);
            this.ProgPanel.AppearanceDescription.Options.UseFont = true;
            this.ProgPanel.Caption = "Checking your POS version";
            this.ProgPanel.Description = "Please Wait . . .";
            this.ProgPanel.ImageHorzOffset = 20;
            this.ProgPanel.Location = new System.Drawing.Point(7, 32);
            this.ProgPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.ProgPanel.Name = "ProgPanel";
            this.ProgPanel.Size = new System.Drawing.Size(450, 103);
            this.ProgPanel.TabIndex = 1;
            this.ProgPanel.Text = "progressPanel1";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // BASE_CheckFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(131)))), ((int)(((byte)(221)))));
            this.ClientSize = new System.Drawing.Size(468, 181);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BASE_CheckFrm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BASE_CheckFrm";
            this.Shown += new System.EventHandler(this.BASE_CheckFrm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraWaitForm.ProgressPanel ProgPanel;
        private DevExpress.XtraEditors.SimpleButton btnUpdate;
        private DevExpress.XtraEditors.SimpleButton btnProceed;
        private DevExpress.XtraEditors.LabelControl lbUp;
        private DevExpress.XtraEditors.LabelControl lbOut;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
    }
}
