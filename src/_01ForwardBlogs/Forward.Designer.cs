using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1._01ForwardBlogs
{
    partial class Forward
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.list_tuijian = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tree_tag = new System.Windows.Forms.TreeView();
            this.tree_suibiTime = new System.Windows.Forms.TreeView();
            this.tree_suibiType = new System.Windows.Forms.TreeView();
            this.txt_urlS = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new ThreadLabel();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // list_tuijian
            // 
            this.list_tuijian.FormattingEnabled = true;
            this.list_tuijian.HorizontalScrollbar = true;
            this.list_tuijian.ItemHeight = 12;
            this.list_tuijian.Location = new System.Drawing.Point(10, 53);
            this.list_tuijian.Name = "list_tuijian";
            this.list_tuijian.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.list_tuijian.Size = new System.Drawing.Size(162, 256);
            this.list_tuijian.TabIndex = 2;
            this.list_tuijian.SelectedIndexChanged += new System.EventHandler(this.list_tuijian_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tree_tag);
            this.groupBox1.Controls.Add(this.tree_suibiTime);
            this.groupBox1.Controls.Add(this.tree_suibiType);
            this.groupBox1.Controls.Add(this.txt_urlS);
            this.groupBox1.Controls.Add(this.list_tuijian);
            this.groupBox1.Location = new System.Drawing.Point(10, 43);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(676, 315);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // tree_tag
            // 
            this.tree_tag.Location = new System.Drawing.Point(510, 53);
            this.tree_tag.Name = "tree_tag";
            this.tree_tag.Size = new System.Drawing.Size(160, 256);
            this.tree_tag.TabIndex = 8;
            this.tree_tag.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tree_tag_AfterCheck);
            // 
            // tree_suibiTime
            // 
            this.tree_suibiTime.Location = new System.Drawing.Point(344, 53);
            this.tree_suibiTime.Name = "tree_suibiTime";
            this.tree_suibiTime.Size = new System.Drawing.Size(160, 256);
            this.tree_suibiTime.TabIndex = 8;
            this.tree_suibiTime.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tree_suibiTime_AfterCheck);
            // 
            // tree_suibiType
            // 
            this.tree_suibiType.CheckBoxes = true;
            this.tree_suibiType.Location = new System.Drawing.Point(178, 53);
            this.tree_suibiType.Name = "tree_suibiType";
            this.tree_suibiType.Size = new System.Drawing.Size(160, 256);
            this.tree_suibiType.TabIndex = 8;
            this.tree_suibiType.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tree_suibiType_AfterCheck);
            // 
            // txt_urlS
            // 
            this.txt_urlS.Location = new System.Drawing.Point(10, 23);
            this.txt_urlS.Name = "txt_urlS";
            this.txt_urlS.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_urlS.Size = new System.Drawing.Size(659, 21);
            this.txt_urlS.TabIndex = 7;
            this.txt_urlS.TextChanged += new System.EventHandler(this.txt_urlS_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(611, 364);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "备份";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(10, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(676, 35);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "状态";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(505, 367);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(47, 16);
            this.radioButton1.TabIndex = 9;
            this.radioButton1.Text = "全量";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new System.Drawing.Point(558, 367);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(47, 16);
            this.radioButton2.TabIndex = 9;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "增量";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // Forward
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 390);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "Forward";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "博客备份";
            this.Load += new System.EventHandler(this.Forward_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

      
        #region 私有变量部分
        public static string ForwardPath = @"File\";

        List<String[]> list_tagS;

        List<String[]> list_ShuibiType;

        List<String[]> list_ShuibiTime;

         
        List<string> Url_tuijian = new List<string>();

        System.Threading.Thread thread = null;
        #endregion
        private System.Windows.Forms.ListBox list_tuijian;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txt_urlS;
        private System.Windows.Forms.TreeView tree_tag;
        private System.Windows.Forms.TreeView tree_suibiTime;
        private System.Windows.Forms.TreeView tree_suibiType;
        private System.Windows.Forms.GroupBox groupBox3;
        private ThreadLabel label1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
    }
}
